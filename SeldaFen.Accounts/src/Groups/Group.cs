using System;

namespace SeldaFen.Accounts.Groups
{
    /// <summary>
    /// Group
    /// </summary>
    public class Group
    {
        /// <summary>
        /// Group ID
        /// </summary>
        public Guid GroupId { get; set; }

        /// <summary>
        /// Name of account group, ie. group1
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Type of the group
        /// </summary>
        public GroupTypes GroupType { get; set; }

        /// <summary>
        /// Number of members currently in the group
        /// </summary>
        public int MembersCount { get; set; }

        /// <summary>
        /// Description of the group
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Filter condition for determining members of group. Mutually exclusive to AccountIds property.
        /// </summary>
        public string Condition { get; set; }

        /// <summary>
        /// Date and time of group creation
        /// </summary>
        public DateTime Created { get; set; }

        /// <summary>
        /// Date and time when the group was modified the last time
        /// </summary>
        public DateTime LastModified { get; set; }
    }
}
