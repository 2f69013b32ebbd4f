/*
 * Keys a paged account query can be sorted by.
 */
namespace SeldaFen.Accounts.Accounts
{
    public enum AccountSortKey
    {
        Username,
        Locked,
        Domain,
        Enabled
    }
}
