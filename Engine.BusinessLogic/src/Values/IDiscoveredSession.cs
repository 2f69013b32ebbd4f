/*
 * Read-only contract for a discovered session. It exposes the environment, session, schedule and
 * account ids, the launcher name, mode and latency flags, and abort state. It also gives the
 * originating request and the environment properties.
 */
using SeldaFen.Environments.Environments;
using SeldaFen.SessionRequests.Dtos.Requests;
using System;
using System.Collections.Generic;

namespace Engine.BusinessLogic.Values
{
    public interface IDiscoveredSession
    {
        Guid EnvironmentId { get; }
        Guid SessionId { get; }
        Guid ScheduleId { get; }
        bool IsDesktopMode { get; }
        string LauncherName { get; }
        Guid AccountId { get; }
        /// <summary>
        /// Nullable, so a session may have no connection start time.
        /// </summary>
        DateTime? ConnectionStartTime { get; }
        SeldaFen.Environments.Environments.Environment Environment { get; }
        SessionRequest SessionRequest { get; }
        bool MustReportLatency { get; }
        bool SessionAborted { get; }
        /// <summary>
        /// String-keyed properties that the shell-executable lookup reads by name.
        /// </summary>
        Dictionary<string, string> EnvironmentProperties { get; }
    }
}
