/*
 * Counts of successful and failed logins for one environment.
 */
using System;

namespace SeldaFen.SessionRequests.Dtos.Requests
{
    public class LoginSuccessRate
    {
        public Guid EnvironmentId { get; set; }

        public int SuccessfulLogins { get; set; }

        public int FailedLogins { get; set; }
    }
}
