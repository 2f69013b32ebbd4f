/*
 * Creation result carrying the new event's identifier.
 */
using System;

namespace SeldaFen.TechnicalEvents.TechnicalEvents
{
    public class NewTechnicalEventResponse
    {
        public Guid EventId { get; set; }
    }
}
