/*
 * Sort order for paged queries; values start at 1, so 0 matches neither member.
 */
namespace SeldaFen.LoadTests.Contract.Pagination
{
    public enum SortDirection
    {
        Ascending = 1,
        Descending = 2
    }
}
