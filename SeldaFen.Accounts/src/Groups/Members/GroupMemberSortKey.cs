/*
 * Keys a paged group member query can be sorted by.
 */
namespace SeldaFen.Accounts.Groups.Members
{
    public enum GroupMemberSortKey
    {
        Username,
        Domain
    }
}
