namespace SeldaFen.Accounts.Accounts
{
    /// <summary>
    /// Structure for updating some or all of an <see cref="Account"/>'s properties
    /// </summary>
    public class AccountUpdate
    {
        /// <summary>
        /// Username
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Domain
        /// </summary>
        public string DomainId { get; set; }

        /// <summary>
        /// Has password changed?
        /// </summary>
        public bool PasswordHasChanged { get; set; }
    }
}
