/*
 * Wraps a session request and its environment in a read-only view that exposes request fields, a
 * desktop-mode flag, an abort check and the environment's properties as a dictionary keyed by
 * property id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SeldaFen.Environments.Environments;
using SeldaFen.Environments.Environments.Properties;
using SeldaFen.SessionRequests.Dtos.Requests;
using Environment = SeldaFen.Environments.Environments.Environment;

namespace Engine.BusinessLogic.Values
{
    public class DiscoveredSession : IDiscoveredSession
    {
        /// <summary>
        /// Request states that count as live; any other state makes SessionAborted true.
        /// </summary>
        private static readonly SessionRequestStates[] validStates = {
            SessionRequestStates.ConnectionSucceeded,
            SessionRequestStates.ConnectionRequested,
            SessionRequestStates.SessionStarted
        };

        public DiscoveredSession(SessionRequest sessionRequest, Environment environment)
        {
            SessionRequest = sessionRequest ?? throw new ArgumentNullException(nameof(sessionRequest));
            Environment = environment ?? throw new ArgumentNullException(nameof(environment));
            // Missing Properties give an empty dictionary; duplicate property ids make
            // ToDictionary throw ArgumentException here.
            EnvironmentProperties = Environment.Properties?.ToDictionary(p => p.EnvironmentPropertyId, p=>p.Value)
                                    ?? new Dictionary<string, string>();
        }

        public Guid EnvironmentId => SessionRequest.EnvironmentId;
        public Guid SessionId => SessionRequest.RequestId;
        public Guid ScheduleId => SessionRequest.ScheduleId;
        /// <summary>
        /// A session whose launcher name is null or empty runs in desktop mode.
        /// </summary>
        public bool IsDesktopMode => string.IsNullOrEmpty(SessionRequest.LauncherName);
        public string LauncherName => SessionRequest.LauncherName;
        public Guid AccountId => SessionRequest.AccountId;
        /// <summary>
        /// An unset connection time, which is DateTime's default value, is exposed as null.
        /// </summary>
        public DateTime? ConnectionStartTime => SessionRequest.ConnectionStartTime == default(DateTime) ? (DateTime?)null : SessionRequest.ConnectionStartTime;
        public Environment Environment { get; }
        public SessionRequest SessionRequest { get; }
        /// <summary>
        /// Latency is reported for every test type except Load.
        /// </summary>
        public bool MustReportLatency => SessionRequest != null && SessionRequest.TestType != TestTypes.Load;
        public bool SessionAborted => SessionRequest == null || !validStates.Contains(SessionRequest.State);
        public Dictionary<string, string> EnvironmentProperties { get; }
    }
}
