using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Accounts.Accounts
{
    /// <summary>
    /// New account
    /// </summary>
    public class NewAccount
    {
        /// <summary>
        /// Username, ie. user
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
    }
}
