/*
 * Response body carrying the id of a newly created app execution.
 */
namespace SeldaFen.SessionRequests.Dtos.AppExecutions
{
    using System;

    public class NewAppExecutionResponse
    {
        public Guid AppExecutionId { get; set; }
    }
}
