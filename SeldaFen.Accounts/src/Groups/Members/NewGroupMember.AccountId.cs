#region

using System.ComponentModel.DataAnnotations;

#endregion

namespace SeldaFen.Accounts.Groups.Members
{
    public sealed class NewGroupMember
    {
        /// <summary>
        /// Only the account id is carried. The group is passed separately to AddMemberToGroup.
        /// </summary>
        public System.Guid AccountId { get; set; }
    }
}
