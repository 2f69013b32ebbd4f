namespace SeldaFen.Accounts.Accounts.Credentials
{
    /// <summary>   Login username and password of an Account. </summary>
    public sealed class LoginCredentials
    {
        /// <summary>   Account identifier. </summary>
        public System.Guid AccountId { get; set; }

        /// <summary>   Login username of an Account. </summary>
        public string Username { get; set; }

        /// <summary>   Password of an Account. </summary>
        public string Password { get; set; }

        /// <summary>   User environment creation time. </summary>
        public System.TimeSpan MideZaUserEnvCreationTime { get; set; }
    }
}
