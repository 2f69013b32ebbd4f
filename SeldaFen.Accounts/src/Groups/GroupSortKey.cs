/*
 * Keys a paged group query can be sorted by.
 */
namespace SeldaFen.Accounts.Groups
{
    public enum GroupSortKey
    {
        Name,
        MemberCount,
        Description,
        GroupType
    }
}
