/*
 * Sort keys for paged app execution queries; Created, the only member, has the value 0.
 */
namespace SeldaFen.SessionRequests.Dtos.AppExecutions
{
    public enum AppExecutionSortKey
    {
        Created
    }
}
