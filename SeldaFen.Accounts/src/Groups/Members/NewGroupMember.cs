using SeldaFen.Accounts.Accounts;
using System;
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Accounts.Groups.Members
{
    /// <summary>
    /// Information for creating a new group member
    /// </summary>
    public partial class NewGroupMember
    {
        /// <summary>
        /// ID of the account to be added to the group
        /// </summary>
        [Required]
        public Guid AccountId { get; set; }
    }
}
