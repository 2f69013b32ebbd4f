using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Accounts.Accounts.Events
{
    /// <summary>
    /// A new account event
    /// </summary>
    public class NewAccountEvent
    {
        /// <summary>
        /// Name of event
        /// </summary>
        [Required]
        public AccountEvents EventType { get; set; }
    }
}
