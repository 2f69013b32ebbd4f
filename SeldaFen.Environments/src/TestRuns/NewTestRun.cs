namespace SeldaFen.Environments.TestRuns
{
    /// <summary>
    /// Defines a new Test Run.
    /// </summary>
    public class NewTestRun
    {
        /// <summary>
        /// Get or set a comment.
        /// </summary>
        public string Comment { get; set; }

        /// <summary>
        /// Get or set an optional e-mail recipient to send report to.
        /// </summary>
        public string EmailRecipient { get; set; }

        /// <summary>
        /// Get or set the Id of the Environment to start.
        /// </summary>
        public System.Guid EnvironmentId { get; set; }
    }
}
