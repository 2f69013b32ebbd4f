using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Accounts.Accounts
{
    /// <summary>
    /// Information for bulk creating accounts
    /// </summary>
    public class NewAccountBulk
    {
        /// <summary>
        /// Username template, for example: "user" will result in "user1" ... "userXXXX"
        /// </summary>
        [Required]
        [MaxLength(64)]
        public string Username { get; set; }

        /// <summary>
        /// Domain of account
        /// </summary>
        [Required]
        [MaxLength(64)]
        public string DomainId { get; set; }

        /// <summary>
        /// Password of account
        /// </summary>
        [Required]
        [MaxLength(128)]
        public string Password { get; set; }

        /// <summary>
        /// Number of digits in username
        /// </summary>
        public int NumberOfDigits { get; set; }

        /// <summary>
        /// Number of accounts to create
        /// </summary>
        public int NumberOfAccounts { get; set; }
    }
}
