namespace SeldaFen.SessionMetrics.LoginTimes
{
    /// 
    /// Sorting keys for login time metric queries.
    /// 
    public enum LoginTimeSortKey
    {
        /// 
        /// Sorting by timestamp.
        /// 
        Timestamp = 0,
        /// 
        /// Resorting by duration.
        /// 
        Duration = 1
    }
}
