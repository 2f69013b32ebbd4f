/*
 * Event as read from the service: the creation payload's fields plus EventId, with properties in
 * their read-side form.
 */
using SeldaFen.TechnicalEvents.TechnicalEvents.Properties;
using System;

namespace SeldaFen.TechnicalEvents.TechnicalEvents
{
    public class TechnicalEvent
    {
        public Guid EventId { get; set; }
        public TechnicalEventTypes EventType { get; set; }
        public DateTime Timestamp { get; set; }
        public string Title { get; set; }
        public TechnicalEventProperty[] Properties { get; set; }
    }

}
