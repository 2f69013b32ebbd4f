using System;

namespace SeldaFen.Accounts.Groups
{
    /// <summary>
    /// New group structure
    /// </summary>
    public class NewGroup : GroupUpdate
    {
        /// <summary>
        /// Type of the group
        /// </summary>
        public GroupTypes GroupType { get; set; } = GroupTypes.Selection;
    }
}
