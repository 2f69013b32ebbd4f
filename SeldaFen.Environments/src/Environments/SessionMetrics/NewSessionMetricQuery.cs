/*
 * Creation body for a session metric query: the metric, protocol, order, collection flag and its
 * WmiQuery.
 */
namespace SeldaFen.Environments.Environments.SessionMetrics
{
    public class NewSessionMetricQuery
    {
        public string MetricId { get; set; }

        public string Protocol { get; set; }

        public int Order { get; set; }

        public bool MustCollectData { get; set; }

        public WmiQuery Query { get; set; }
    }
}
