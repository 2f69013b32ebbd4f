/*
 * Fields for ordering session requests; they are unnumbered, so Created is 0.
 */
namespace SeldaFen.SessionRequests.Dtos.Requests
{
    public enum SessionRequestSortKey
    {
        Created,
        StateLastModified
    }
}
