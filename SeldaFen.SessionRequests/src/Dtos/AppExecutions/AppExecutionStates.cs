/*
 * App execution states are numbered from 1, so the default value 0 names no state.
 */
namespace SeldaFen.SessionRequests.Dtos.AppExecutions
{
    public enum AppExecutionStates
    {
        Created = 1,

        Ended = 2,

        EndedWithErrors = 3
    }
}
