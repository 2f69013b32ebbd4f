/*
 * Broker message carrying a functional event's identifier, type, time, title, optional test run
 * and environment, and properties. The property type is named through its namespace because only
 * the parent namespace is imported.
 */
using System;
using MideZa.Core.MessageBroker;
using SeldaFen.FunctionalEvents.FunctionalEvents;

namespace SeldaFen.FunctionalEvents.Messaging
{
    public class FunctionalEventMessage : MessageBase
    {
        public Guid EventId { get; set; }
        public FunctionalEventTypes FunctionalEventType { get; set; }
        public DateTime Created { get; set; }
        public string Title { get; set; }
        public Guid? TestRunId { get; set; }
        public Guid? EnvironmentId { get; set; }
        public FunctionalEvents.Properties.FunctionalEventProperty[] Properties { get; set; }
    }
}
