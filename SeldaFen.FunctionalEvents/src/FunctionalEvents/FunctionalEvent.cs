/*
 * Holds a functional event with its identifier, type, creation time and properties. The
 * environment and test run identifiers may be null, and EnvironmentName accompanies the
 * environment identifier.
 */
using System;
using SeldaFen.FunctionalEvents.FunctionalEvents.Properties;

namespace SeldaFen.FunctionalEvents.FunctionalEvents
{
    public class FunctionalEvent
    {
        public Guid EventId { get; set; }
        public FunctionalEventTypes EventType { get; set; }
        public DateTime Created { get; set; }
        public FunctionalEventProperty[] Properties { get; set; }

        public string Title { get; set; }
        public Guid? EnvironmentId { get; set; }
        public string EnvironmentName { get; set; }
        public Guid? TestRunId { get; set; }
    }
}
