/*
 * Reads login step durations on this machine for the current session and posts them to the
 * login-times client under the given session id. The session's connection start time is in server
 * time. It is converted to local time and passed, with the session's shell executable property
 * value, to the reader. Each returned step/duration pair becomes one record stamped with the
 * current time from the server time service. Exceptions are reported as a functional event and
 * logged, not rethrown. A failure of that reporting is itself only logged.
 */
using Engine.BusinessLogic.Extensions;
using Engine.BusinessLogic.PollingHelper;
using Engine.BusinessLogic.ProgressViewModel;
using Engine.BusinessLogic.Results;
using Engine.BusinessLogic.SessionManagement;
using Engine.BusinessLogic.Time;
using Engine.OS.Win32.LoginTimes;
using Engine.Resources;
using SeldaFen.SessionMetrics.Clients.LoginTimes;
using SeldaFen.SessionMetrics.LoginTimes;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;
using LoginStepIds = SeldaFen.SessionMetrics.LoginTimes.LoginStepIds;

namespace Engine.BusinessLogic.LoginTimes
{
    public class LoginTimesReporter : ILoginTimesReporter
    {
        private readonly ILogger<LoginTimesReporter> _logger;
        private readonly IPollingHelper _pollingHelper;
        private readonly ILoginTimesClient _loginTimesClient;
        private readonly ILoginTimesReader _loginTimesReader;
        private readonly IProgressViewModel _progressViewModel;
        private readonly IFunctionalEventReportingService _functionalEventReportingService;
        private readonly ISessionManagement _sessionManagement;
        /// <summary>
        /// Used both to convert the server start time and to stamp each record.
        /// </summary>
        private readonly IServerTimeService _timeService;

        public LoginTimesReporter(
                IFunctionalEventReportingService functionalEventReportingService,
            ISessionManagement sessionManagement,
            ILoginTimesClient loginTimesClient,
            ILoginTimesReader loginTimesReader,
            IProgressViewModel progressViewModel,
            IServerTimeService timeService,
            ILogger<LoginTimesReporter> logger,
            IPollingHelper pollingHelper)
        {
            if (functionalEventReportingService == null)
            {
                throw new ArgumentNullException(nameof(functionalEventReportingService));
            }
            if (sessionManagement == null)
            {
                throw new ArgumentNullException(nameof(sessionManagement));
            }
            if (loginTimesClient == null)
            {
                throw new ArgumentNullException(nameof(loginTimesClient));
            }
            if (loginTimesReader == null)
            {
                throw new ArgumentNullException(nameof(loginTimesReader));
            }
            if (progressViewModel == null)
            {
                throw new ArgumentNullException(nameof(progressViewModel));
            }
            if (timeService == null)
            {
                throw new ArgumentNullException(nameof(timeService));
            }
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }
            if (pollingHelper == null)
            {
                throw new ArgumentNullException(nameof(pollingHelper));
            }

            _functionalEventReportingService = functionalEventReportingService;
            _sessionManagement = sessionManagement;
            _loginTimesClient = loginTimesClient;
            _loginTimesReader = loginTimesReader;
            _progressViewModel = progressViewModel;
            _timeService = timeService;
            _logger = logger;
            _pollingHelper = pollingHelper;
        }

        /// <summary>
        /// Only the post uses sessionId; the start time and the shell property come from
        /// _sessionManagement.Session.
        /// </summary>
        public async Task ReportLoginTimes(Guid sessionId)
        {
            try
            {
                // The progress text is set before any reading, so it shows even if the method
                // returns early.
                _progressViewModel.CurrentAction = TextResources.LoginTimesReporter.ReadingLoginTimes();

                // A missing session or an unset start time both end the method with a warning and
                // no failure event.
                var connectionStartTime = _sessionManagement.Session?.ConnectionStartTime;
                if (connectionStartTime == null)
                {
                    _logger.LogWarning(TextResources.LoginTimesReporter.NoConnectonStartTimeSet());
                    return;
                }

                // The reader receives the local value, not the server time from the session.
                DateTime localStartTime = _timeService.GetLocalTimeFromServerTime(connectionStartTime.Value);

                _logger.LogTrace(TextResources.LoginTimesReporter.LogConnectionTime(localStartTime));

                string shellExecutable = _sessionManagement.Session.GetShellExecutablePropertyValue();

                // Passes TotalLoginTime as the step id along with the start time and the shell
                // executable.
                var loginTimes = await _loginTimesReader.GetLoginTimes(localStartTime, LoginStepIds.TotalLoginTime, shellExecutable);

                // An empty result posts nothing and raises no event.
                if (loginTimes.Count > 0)
                {
                    // Each key/duration pair from the reader becomes one NewLoginTime.
                    var newLoginTimes = loginTimes.Select(CreateLoginTime).ToArray();
                    await _loginTimesClient.AddLoginTimes(sessionId, newLoginTimes);
                }
            }
            catch (Exception ex)
            {
                // The failure event is sent before the warning is logged, and the exception
                // message is used as its description.
                await ReportLoginTimeMeasurementFailedEvent(
                    title: TextResources.LoginTimesReporter.ErrorReadingLoginTimesTitle(),
                    description: ex.Message);

                _logger.LogWarning(TextResources.LoginTimesReporter.ErrorReadingLoginTimes(ex.Message));
            }
        }

        /// <summary>
        /// Catches everything so that a failed report cannot escape the catch block in
        /// ReportLoginTimes.
        /// </summary>
        private async Task ReportLoginTimeMeasurementFailedEvent(string title, string description)
        {
            //We can't really do something if this failes. We don't want to interfere with the app execution or seldafen engine execution, so just log it.
            try
            {
                await _functionalEventReportingService.ReportLoginTimeMeasurementFailedEvent(_sessionManagement.Session, title, description);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(TextResources.LoginTimesReporter.ErrorReportingLoginTimeMeasurementFailedEvent(ex.Message));
            }
        }

        /// <summary>
        /// Rounds the duration up to whole milliseconds: 1234.2 ms becomes 1235, while 1234.0 stays
        /// 1234. Each record calls GetCurrentTime separately, so timestamps in one batch can differ
        /// slightly.
        /// </summary>
        private NewLoginTime CreateLoginTime(System.Collections.Generic.KeyValuePair<string, TimeSpan> durationKeyValuePair)
        {
            return new NewLoginTime
            {
                Duration = (int)Math.Ceiling(durationKeyValuePair.Value.TotalMilliseconds),
                LoginStepId = durationKeyValuePair.Key,
                Timestamp = _timeService.GetCurrentTime()
            };
        }
    }
}
