namespace SeldaFen.SessionMetrics.Latencies
{
    /// 
    /// Sorting keys for latency metric queries.
    /// 
    public enum LatencySortKey
    {
        /// 
        /// Sorting by timestamp.
        /// 
        Timestamp = 0,
        /// 
        /// Resorting by value.
        /// 
        Value = 1,
        /// 
        /// Resorting by maximum peak value.
        /// 
        ValueMax = 2
    }
}
