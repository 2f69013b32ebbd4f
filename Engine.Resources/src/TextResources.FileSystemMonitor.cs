namespace Engine.Resources
{
    /// <summary>
    /// Texts for the file monitor that watches script runner output.
    /// </summary>
    public class FileSystemMonitor
    {

        #region Text resources

        #region Method FileIsNotAccessible

        /// <summary>
        /// File '{0}' is not yet accessible: {1}
        /// </summary>
        public string FileIsNotAccessible(object param0, object param1)
        {
            // The path in {0} is quoted so that spaces in it stay readable. {1} carries the
            // reason; an exception is written through its ToString.
            return string.Format("File '{0}' is not yet accessible: {1}", param0, param1);
        }

        #endregion

        #region Method FileIsNotAccessibleIgnoring

        /// <summary>
        /// File '{0}' is not accessible, ignoring
        /// </summary>
        public string FileIsNotAccessibleIgnoring(object param0)
        {
            return string.Format("File '{0}' is not accessible, ignoring", param0);
        }

        #endregion

        #region Method ErrorDuringMonitoringScriptRunner

        /// <summary>
        /// An error occurred while monitoring the script runner results {0}
        /// </summary>
        public string ErrorDuringMonitoringScriptRunner(object param0)
        {
            // No separator precedes {0}, so the detail runs straight on from "results" unless the
            // caller adds one.
            return string.Format("An error occurred while monitoring the script runner results {0}", param0);
        }

        #endregion

        #endregion
    }
}
