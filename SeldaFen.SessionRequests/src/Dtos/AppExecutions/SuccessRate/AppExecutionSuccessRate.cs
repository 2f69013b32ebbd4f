/*
 * Counts of successful and failed app executions for one application within one environment.
 */
using System;

namespace SeldaFen.SessionRequests.Dtos.AppExecutions.SuccessRate
{
    public class AppExecutionSuccessRate
    {
        public Guid EnvironmentId { get; set; }

        public Guid ApplicationId { get; set; }

        public int Successful { get; set; }

        public int Failed { get; set; }
    }
}
