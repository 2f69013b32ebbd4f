/*
 * Contract for the lifecycle of the current session. It holds the discovered session, its Windows
 * session and the schedule, registers the start, and sends keep-alive signals. It can attach to a
 * running session, track app executions and their outcome, and shut down.
 */
using Engine.BusinessLogic.Scheduling;
using Engine.BusinessLogic.Values;
using Engine.OS.Win32.WindowsSession;
using System;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.SessionManagement
{
    public interface ISessionManagement
    {
        IDiscoveredSession Session { get; }
        IWindowsSession WindowsSession { get; }
        AppSchedule Schedule { get; set; }
        bool IsSessionRunning { get; set; }
        AppScriptExecution CurrentAppExecution { get; }

        /// <summary>
        /// Takes the concrete type, while the Session getter exposes only the read-only interface.
        /// </summary>
        void SetDiscoveredSession(DiscoveredSession session);
        Task RegisterSessionAsStarted();
        Task SendKeepAliveSignal();
        Task AttachToRunningSessionAsync(Guid sessionId);
        /// <summary>
        /// Both flags default to true, so a call without arguments uses the waiting and
        /// event-sending behaviour.
        /// </summary>
        Task ShutdownSeldaFenSession(bool waitForAppExecutionToFinish = true, bool sendSessionEndedEvent = true);
        Task RemoteSessionDisconnected();

        /// <summary>
        /// Yields a Guid identifying the started execution.
        /// </summary>
        Task<Guid> StartAppExecution(Guid appId, Guid scriptId);

        Task OnAppExecutionFailed();

        Task OnAppExecutionSucceeded();

        void StartSendingKeepAliveSignal();

        void StopSendingKeepAliveSignal();
    }
}
