/*
 * Event outcome types are numbered from 1, so an unset value of 0 matches neither member.
 */
namespace SeldaFen.SessionRequests.Dtos.AppExecutions.Events
{
    public enum AppExecutionEvents
    {
        Success = 1,

        Failure = 2
    }
}
