/*
 * Result type of the threshold clients' create calls, carrying the event's identifier.
 */
using System;

namespace SeldaFen.FunctionalEvents.FunctionalEvents
{
    public class NewFunctionalEventResponse
    {
        public Guid EventId { get; set; }
    }
}
