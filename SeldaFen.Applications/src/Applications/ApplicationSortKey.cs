/*
 * Names the fields that a paged application listing can be ordered by.
 */
namespace SeldaFen.Applications.Applications
{
    public enum ApplicationSortKey
    {
        Name,
        Description
    }
}
