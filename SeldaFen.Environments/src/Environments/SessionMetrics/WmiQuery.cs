/*
 * Namespace, query text and result field name of a WmiQuery.
 */
namespace SeldaFen.Environments.Environments.SessionMetrics
{
    public class WmiQuery
    {
        public string Namespace { get; set; }
        public string Query { get; set; }
        public string ResultField { get; set; }
    }
}
