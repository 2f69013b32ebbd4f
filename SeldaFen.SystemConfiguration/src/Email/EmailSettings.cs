using System.ComponentModel.DataAnnotations;
using MideZa.Core.OpenApi;

namespace SeldaFen.SystemConfiguration.Email
{
    /// <summary>
    /// Contains the settings of the Email.
    /// </summary>
    public class EmailSettings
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
        /// The recipient of the Email.
        /// </summary>
        /// <value>The recipient of the Email.</value>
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

        /// <summary>
        /// When this Email Containers record was created.
        /// </summary>
        /// <value>When this Email Containers record was created.</value>
        public System.DateTime Created { get; set; }

        /// <summary>
        /// When this Email Containers record was last updated.
        /// </summary>
        /// <value>When this Email Containers record was last updated.</value>
        public System.DateTime LastModified { get; set; }
    }

    /// <summary>
    /// Contains new EmailSettings that are getting updated.
    /// </summary>
    public class EmailSettingsUpdate
    {
        /// <summary>
        /// Email Server address.
        /// </summary>
        /// <value>Email Server address.</value>
        [Required]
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
        [MaxLength(64)]
        public string Username { get; set; }

        /// <summary>
        /// Password to authenticate to the Email server.
        /// </summary>
        /// <value>Password to authenticate to the Email server.</value>
        [MaxLength(128)]
        public string Password { get; set; }

        /// <summary>
        /// The sender of the Email.
        /// </summary>
        /// <value>The sender of the Email.</value>
        [MinLength(3)]
        [MaxLength(254)]
        public string EmailSender { get; set; }

        /// <summary>
        /// The recipient of the Email.
        /// </summary>
        /// <value>The recipient of the Email.</value>
        [Required]
        [MinLength(3)]
        [MaxLength(254)]
        public string EmailRecipient { get; set; }

        /// <summary>
        /// The reply to of the Email. If null the <see cref="EmailSender"/> will be used.
        /// </summary>
        /// <value>The reply to of the Email. If null the <see cref="EmailSender"/> will be used.</value>
        [MinLength(3)]
        [MaxLength(254)]
        public string ReplyTo { get; set; }

        /// <summary>
        /// Whether or not to send alert Emails when a threshold has been reached.
        /// </summary>
        /// <value>Whether or not to send alert Emails when a threshold has been reached.</value>
        public bool IsAlertingEnabled { get; set; }
    }
}
