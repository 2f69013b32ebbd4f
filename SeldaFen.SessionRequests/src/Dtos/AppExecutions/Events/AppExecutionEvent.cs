/*
 * One timestamped event raised for an app execution, linked back to it by AppExecutionId.
 */
namespace SeldaFen.SessionRequests.Dtos.AppExecutions.Events
{
    using System;

    public partial class AppExecutionEvent
    {
        public Guid AppExecutionId { get; set; }

        public AppExecutionEvents Event { get; set; }

        public DateTime Created { get; set; }
    }
}
