/*
 * Result of creating a session metric query: its new id.
 */
namespace SeldaFen.Environments.Environments.SessionMetrics
{
    using System;

    public class NewSessionMetricQueryResponse
    {
        public Guid SessionMetricQueryId { get; set; }
    }
}
