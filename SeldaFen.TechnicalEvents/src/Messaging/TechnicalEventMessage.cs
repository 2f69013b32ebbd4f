/*
 * Broker message with the same data as TechnicalEvent, but its type field is named
 * TechnicalEventType, so mappings must use that name.
 */
using SeldaFen.TechnicalEvents.TechnicalEvents.Properties;
using MideZa.Core.MessageBroker;
using System;

namespace SeldaFen.TechnicalEvents.Messaging
{
    public class TechnicalEventMessage : MessageBase
    {
        public Guid EventId { get; set; }
        public TechnicalEventTypes TechnicalEventType { get; set; }
        public DateTime Timestamp { get; set; }
        public string Title { get; set; }
        public TechnicalEventProperty[] Properties { get; set; }
    }

}
