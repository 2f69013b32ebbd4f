namespace Engine.Resources
{
    public class Time
    {
        #region Text resources

        #region Method MachineAheadServerTime

        /// <summary>
        /// Current machine is ahead of the server time in {0} seconds
        /// </summary>
        public string MachineAheadServerTime(object param0)
        {
            // The direction comes from choosing this method or MachineBehindServerTime, so pass
            // the size of the offset. With 2.5 the text reads "... in 2.5 seconds", or "2,5" under
            // a decimal-comma culture.
            return string.Format("Current machine is ahead of the server time in {0} seconds", param0);
        }

        #endregion

        #region Method MachineBehindServerTime

        /// <summary>
        /// Current machine is behind of the server time in {0} seconds
        /// </summary>
        public string MachineBehindServerTime(object param0)
        {
            return string.Format("Current machine is behind of the server time in {0} seconds", param0);
        }

        #endregion

        #region Method CannotSynchronizeTimeWithServer

        /// <summary>
        /// Cannot synchronize time with server. Will continue with machine time
        /// </summary>
        public string CannotSynchronizeTimeWithServer()
        {
            // No placeholder. The message states that the engine continues on machine time.
            return string.Format("Cannot synchronize time with server. Will continue with machine time");
        }

        #endregion

        #endregion
    }
}
