/*
 * Only the collection flag and the WmiQuery can be changed through this body.
 */
namespace SeldaFen.Environments.Environments.SessionMetrics
{
    public class SessionMetricQueryUpdate
    {
        public bool MustCollectData { get; set; }

        public WmiQuery Query { get; set; }
    }
}
