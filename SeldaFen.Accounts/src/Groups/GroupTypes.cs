/*
 * Group kinds. Selection is 1, and Filter follows as 2.
 */
namespace SeldaFen.Accounts.Groups
{
    public enum GroupTypes
    {
        Selection = 1,
        Filter
    }
}
