/*
 * Query half of the client contract; ITechnicalEventsClient extends it with create and delete, and
 * the DI setup registers TechnicalEventsClient for both interfaces.
 */
using SeldaFen.TechnicalEvents.TechnicalEvents;
using MideZa.Core.Constants.Time;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SeldaFen.TechnicalEvents.Clients.TechnicalEvents
{
    public interface ITechnicalEventsReadOnlyClient
    {
        Task<TechnicalEvent[]> GetAllTechnicalEvents();
        Task<TechnicalEvent[]> GetAllTechnicalEvents(TimeRanges timeRange);
        Task<TechnicalEvent[]> GetAllTechnicalEvents(TimeRanges timeRange, DateTime to);
        Task<TechnicalEvent> GetTechnicalEventById(Guid eventId);
        Task<TechnicalEvent> GetLastTechnicalEventByType(TechnicalEventTypes technicalEventType);
        /// <summary>
        /// Filter keys become the property type names as query keys, each with its string value, as
        /// TechnicalEventsClient builds them.
        /// </summary>
        Task<TechnicalEvent> GetLastTechnicalEventByType(TechnicalEventTypes technicalEventType, IDictionary<TechnicalEventPropertyTypes, string> searchFilter);
    }
}
