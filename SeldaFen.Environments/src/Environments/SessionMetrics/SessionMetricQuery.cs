/*
 * Stored session metric query for one environment. Unlike the creation body, it also carries its
 * own id, the environment id and a multiplier.
 */
namespace SeldaFen.Environments.Environments.SessionMetrics
{
    using System;

    public class SessionMetricQuery
    {
        public Guid SessionMetricQueryId { get; set; }

        public string MetricId { get; set; }

        public string Protocol { get; set; }

        public int Order { get; set; }

        public double Multiplier { get; set; }

        public Guid EnvironmentId { get; set; }

        public bool MustCollectData { get; set; }

        public WmiQuery Query { get; set; }
    }
}
