namespace SeldaFen.Accounts.Accounts.Credentials
{
    /// <summary>   Login username and password of an Account. </summary>
    public sealed partial class LoginCredentials
    {
        /// <summary>   User environment creation time. </summary>
        public System.TimeSpan MideZaUserEnvCreationTime { get; set; }
    }
}
