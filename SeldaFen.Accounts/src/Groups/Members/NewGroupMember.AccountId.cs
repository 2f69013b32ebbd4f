#region

using System.ComponentModel.DataAnnotations;

#endregion

namespace SeldaFen.Accounts.Groups.Members
{
    public sealed partial class NewGroupMember
    {
    }
}
