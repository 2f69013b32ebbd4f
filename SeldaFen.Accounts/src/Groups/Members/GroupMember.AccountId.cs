namespace SeldaFen.Accounts.Groups.Members
{
    public sealed partial class GroupMember
    {
    }
}
