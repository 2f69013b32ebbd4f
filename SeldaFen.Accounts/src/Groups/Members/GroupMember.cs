using System;

namespace SeldaFen.Accounts.Groups.Members
{
    /// <summary>
    /// Group member
    /// </summary>
    public partial class GroupMember
    {
        /// <summary>
        /// ID of group
        /// </summary>
        public Guid GroupId { get; set; }

        /// <summary>
        /// ID of account
        /// </summary>
        public Guid AccountId { get; set; }

        /// <summary>
        /// Username, ie. user
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Domain of account
        /// </summary>
        public string DomainId { get; set; }

        /// <summary>
        /// Date and time when the member became part of group
        /// </summary>
        public DateTime Created { get; set; }
    }
}
