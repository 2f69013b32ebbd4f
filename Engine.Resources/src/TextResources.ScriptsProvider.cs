/*
 * Formats messages about scripts: a four-field code issue line and a notice naming a downloaded
 * application, each built by string.Format over a fixed template.
 */
namespace Engine.Resources
{
    public class ScriptsProvider
    {
        #region Text resources

        #region Method CodeIssueDetails

        /// <summary>
        /// ID: {0}, Message: {1}, Location: {2}, Severity: {3}
        /// </summary>
        public string CodeIssueDetails(object param0, object param1, object param2, object param3)
        {
            // Arguments fill the fields in the order ID, Message, Location, Severity, each
            // rendered through its ToString result.
            return string.Format("ID: {0}, Message: {1}, Location: {2}, Severity: {3}", param0, param1, param2, param3);
        }

        #endregion

        #region Method DownloadedApplicationAndScript

        /// <summary>
        /// Downloaded application {0} and its script
        /// </summary>
        public string DownloadedApplicationAndScript(object param0)
        {
            return string.Format("Downloaded application {0} and its script", param0);
        }

        #endregion

        #endregion
    }
}
