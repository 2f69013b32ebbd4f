using System;
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Accounts.Groups
{
    /// <summary>
    /// Proxy of <see cref="Group"/> that allows updating only some of the properties
    /// </summary>
    public class GroupUpdate
    {
        /// <summary>
        /// Name of account group, ie. group1
        /// </summary>
        [Required]
        [MaxLength(64)]
        [MinLength(1)]
        public string Name { get; set; }

        /// <summary>
        /// Description of the group
        /// </summary>
        [MaxLength(256)]
        public string Description { get; set; }

        /// <summary>
        /// IDs of the accounts to add to the group. Mutually exclusive to Condition property.
        /// </summary>
        public Guid[] AccountIds { get; set; }

        /// <summary>
        /// Filter condition for determining members of group. Mutually exclusive to AccountIds property.
        /// </summary>
        public string Condition { get; set; }
    }
}
