using System;

namespace SeldaFen.Accounts.Groups
{
    /// <summary>
    /// Response after creating a new group
    /// </summary>
    public class NewGroupResponse
    {
        /// <summary>
        /// ID of the new group
        /// </summary>
        public Guid GroupId { get; set; }
    }
}
