namespace SeldaFen.SystemConfiguration.Email.Test
{
    /// <summary>
    /// Contains the request for an test email request.
    /// </summary>
    public class NewTestEmailRequest
    {
        /// <summary>
        /// Email Server address.
        /// </summary>
        /// <value>Email Server address.</value>
        public string ServerAddress { get; set; }

        /// <summary>
        /// Email Server port.
        /// </summary>
        /// <value>Email Server port.</value>
        public int ServerPort { get; set; }

        /// <summary>
        /// Whether or not to use SSL.
        /// </summary>
        /// <value>Whether or not to use SSL.</value>
        public bool UseSsl { get; set; }

        /// <summary>
        /// Whether or not to ignore trust issues with SSL.
        /// </summary>
        /// <value>Whether or not to ignore trust issues with SSL.</value>
        public bool IgnoreSslErrors { get; set; }

        /// <summary>
        /// Username to authenticate to the Email server.
        /// </summary>
        /// <value>Username to authenticate to the Email server.</value>
        public string Username { get; set; }

        /// <summary>
        /// Password to authenticate to the Email server.
        /// </summary>
        /// <value>Password to authenticate to the Email server.</value>
        public string Password { get; set; }

        /// <summary>
        /// The sender of the Email.
        /// </summary>
        /// <value>The sender of the Email.</value>
        public string EmailSender { get; set; }

        /// <summary>
        /// The recipient of the test Email.
        /// </summary>
        /// <value>The recipient of the test Email.</value>
        public string EmailRecipient { get; set; }

        /// <summary>
        /// The reply to of the Email. If null the <see cref="EmailSender"/> will be used.
        /// </summary>
        /// <value>The reply to of the Email. If null the <see cref="EmailSender"/> will be used.</value>
        public string ReplyTo { get; set; }

        /// <summary>
        /// Whether or not to send alert Emails when a threshold has been reached.
        /// </summary>
        /// <value>Whether or not to send alert Emails when a threshold has been reached.</value>
        public bool IsAlertingEnabled { get; set; }
    }
}
