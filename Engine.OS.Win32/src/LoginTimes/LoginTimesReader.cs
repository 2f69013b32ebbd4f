/*
 * Measures how long the phases of a Windows logon took for the session this process runs in and
 * returns them as named durations. GetLoginTimes runs four readers in a fixed order, and each one
 * fills the same dictionary. The session connection and user profile steps come from the event
 * reader, group policy processing comes from the registry, and total logon time comes from the
 * start of the shell process. Two readers poll for up to five minutes each, so one call can take
 * several minutes. Each reader logs and swallows its own failure, so a failing step does not stop
 * the later ones.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Engine.OS.Win32.EventReader;
using Engine.OS.Win32.Process;
using Engine.OS.Win32.RegistryReader;
using Engine.Resources;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;

namespace Engine.OS.Win32.LoginTimes
{
    using Process = System.Diagnostics.Process;
    using WindowsIdentityService = Engine.OS.Win32.WindowsIdentityService.WindowsIdentityService;

    public class LoginTimesReader: ILoginTimesReader
    {
        #region Member
        private readonly ILogger<LoginTimesReader> _logger;
        private readonly IProcessReader _processReader;
        private readonly IWindowsEventReader _windowsEventReader;
        private readonly IWindowsRegistryReader _windowsRegistryReader;
        #endregion

        #region constructor
        public LoginTimesReader(IProcessReader processReader, IWindowsEventReader windowsEventReader, IWindowsRegistryReader windowsRegistryReader, ILogger<LoginTimesReader> logger)
        {
            if (processReader == null)
            {
                throw new ArgumentNullException(nameof(processReader));
            }
            if (windowsEventReader == null)
            {
                throw new ArgumentNullException(nameof(windowsEventReader));
            }
            if (windowsRegistryReader == null)
            {
                throw new ArgumentNullException(nameof(windowsRegistryReader));
            }
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _processReader = processReader;
            _windowsEventReader = windowsEventReader;
            _windowsRegistryReader = windowsRegistryReader;
            _logger = logger;
        }
        #endregion

        #region Public members
        /// <summary>
        /// The two awaited readers run one after the other, not in parallel. Durations that are not
        /// positive are filtered out only after every step has run.
        /// </summary>
        public async Task<IDictionary<string,TimeSpan>> GetLoginTimes(DateTime connectionTimeLocalUtc, string totalLoginTimeKey, string shellExecutable)
        {
            var result= new Dictionary<string,TimeSpan>();
            _logger.LogTrace(TextResources.LoginTimes.StartReading());

            var sessionId = Process.GetCurrentProcess().SessionId;
            ReadSessionInitialization(connectionTimeLocalUtc, sessionId, result);
            ReadUserProfile(result, sessionId);
            await ReadGroupPolicies(result, connectionTimeLocalUtc);
            await ReadTotalLoginTime(result, sessionId, connectionTimeLocalUtc, totalLoginTimeKey, shellExecutable);
            VerifyLoginTimes(result);
            _logger.LogTrace(TextResources.LoginTimes.FinishedReading());

            return result;
        }

        /// <summary>
        /// Keys are gathered first and removed in a second loop, because removing entries from a
        /// Dictionary while enumerating it throws. A duration of exactly zero is dropped along with
        /// negative ones.
        /// </summary>
        private void VerifyLoginTimes(Dictionary<string, TimeSpan> result)
        {
            var keysToRemove = new List<string>();
            foreach (var kvp in result)
            {
                if (kvp.Value <= TimeSpan.Zero)
                {
                    _logger.LogWarning(TextResources.LoginTimes.NegativeLoginStepResult(kvp.Key, kvp.Value));
                    keysToRemove.Add(kvp.Key);
                }
            }

            foreach (var key in keysToRemove)
            {
                result.Remove(key);
            }
        }

        /// <summary>
        /// Total logon time is the first start of the shell process in this session minus the
        /// connection time. For example, a shell started at 10:00:42 after a connection at 10:00:00
        /// gives 42 seconds. While that difference is null, the loop retries every five seconds
        /// until five minutes of local clock time have passed, then logs the step as not found. If
        /// totalLoginTimeKey matches a key already in the dictionary, Dictionary.Add throws, and
        /// the catch logs the error.
        /// </summary>
        private async Task ReadTotalLoginTime(IDictionary<string, TimeSpan> result, int sessionId, DateTime connectionTimeLocalUtc, string totalLoginTimeKey, string shellExecutable)
        {
            try
            {
                var now = DateTime.Now;
                var timeOut = now.AddMinutes(5);
                // A null, empty or whitespace shellExecutable falls back to the shell configured
                // in the registry.
                var shellExe = string.IsNullOrWhiteSpace(shellExecutable) ? GetShellExecutableName() : shellExecutable;

                _logger.LogInformation(TextResources.LoginTimes.UsingShellprocess(shellExe));

                while (true)
                {
                    var startTime = _processReader.GetFirstProcessStartTimeInCurrentSession(shellExe, sessionId);
                    // From this point, now holds the connection time rather than the current time.
                    // The timeout check reads DateTime.Now directly.
                    now = connectionTimeLocalUtc;
                    var duration = startTime - now;
                    if (duration != null)
                    {
                        AddLoginStep(result, duration, totalLoginTimeKey);
                        break;
                    }

                    var timeIsOut = DateTime.Now > timeOut;
                    if (timeIsOut)
                    {
                        LogLoginStepCouldNotBeFound(totalLoginTimeKey);
                        break;
                    }
                    LogRetryingLoginStep(totalLoginTimeKey);
                    await Task.Delay(TimeSpan.FromSeconds(5));
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(TextResources.LoginTimes.ErrorWhileReadingLoginStep(totalLoginTimeKey, ex.Message));
            }
        }

        /// <summary>
        /// Tries the Winlogon Shell value for the current user first, then the one for the machine,
        /// and finally the literal explorer. Directory and extension are stripped, so
        /// C:\Windows\explorer.exe yields explorer.
        /// </summary>
        private string GetShellExecutableName()
        {
            return Path.GetFileNameWithoutExtension(_windowsRegistryReader.GetRegistryStringValue(Registry.CurrentUser, "Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", "Shell") 
                                                    ?? _windowsRegistryReader.GetRegistryStringValue(Registry.LocalMachine, "Software\\Microsoft\\Windows NT\\CurrentVersion\\Winlogon", "Shell")
                                                    ?? "explorer");
        }

        /// <summary>
        /// Polls a per-user Group Policy state key built from the current user's SID every five
        /// seconds, for up to five minutes. On each pass, the registry reader is given the
        /// connection start time and returns either a duration or null.
        /// </summary>
        private async Task ReadGroupPolicies(IDictionary<string, TimeSpan> result, DateTime connectionStartTimeUtc)
        {
            try
            {
                var timeOut = DateTime.Now.AddMinutes(5);
                while (true)
                {
                    _logger.LogTrace("Reading group policy extensions duration from registry");
                    var duration = _windowsRegistryReader.GetDurationFromEventWithFileSystemStartEndTimes(Registry.LocalMachine, $"SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Group Policy\\State\\{WindowsIdentityService.UserSid.Value}\\Extension-List\\{{00000000-0000-0000-0000-000000000000}}",connectionStartTimeUtc);
                    if (duration != null)
                    {
                        AddLoginStep(result, duration, "group_policies");
                        break;
                    }

                    var timeIsOut = DateTime.Now > timeOut;
                    if (timeIsOut)
                    {
                        LogLoginStepCouldNotBeFound("group_policies");
                        break;
                    }
                    LogRetryingLoginStep("group_policies");
                    await Task.Delay(TimeSpan.FromSeconds(5));
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(TextResources.LoginTimes.ErrorWhileReadingLoginStep("group_policies", ex.Message));
            }
        }

        /// <summary>
        /// Reads the profile duration once, with no retry. A null result is skipped by AddLoginStep
        /// and leaves no user_profile entry.
        /// </summary>
        private void ReadUserProfile(IDictionary<string, TimeSpan> result, int sessionId)
        {
            try
            {
                var profileTime = _windowsEventReader.GetProfileDuration(sessionId);
                AddLoginStep(result, profileTime, "user_profile");
            }
            catch (Exception ex)
            {
                _logger.LogError(TextResources.LoginTimes.ErrorWhileReadingLoginStep("user_profile", ex.Message));
            }
        }

        /// <summary>
        /// The connection step is the profile start time minus the connection time, so 10:00:07
        /// against 10:00:00 gives 7 seconds. A missing start time is turned into an exception, so
        /// it is logged as an error instead of being silently skipped.
        /// </summary>
        private void ReadSessionInitialization(DateTime connectionTimeLocalUtc, int sessionId, IDictionary<string, TimeSpan> result)
        {
            try
            {
                var initTime = _windowsEventReader.GetProfileUtcStartTime(sessionId);
                _logger.LogInformation(TextResources.LoginTimes.LogTimeStamp("Session Init", initTime));
                if (initTime == null)
                {
                    throw new Exception("Profile read start time could not be found");
                }

                var connectionDuration = initTime-connectionTimeLocalUtc;
                AddLoginStep(result, connectionDuration, "connection");
            }
            catch (Exception ex)
            {
                _logger.LogError(TextResources.LoginTimes.ErrorWhileReadingLoginStep("connection", ex.Message));
            }
        }

        /// <summary>
        /// Null durations are ignored here, but negative ones are stored and only removed later by
        /// VerifyLoginTimes.
        /// </summary>
        private void AddLoginStep(IDictionary<string, TimeSpan> result, TimeSpan? timeStamp, string step)
        {
            if (timeStamp == null)
            {
                return;
            }

            result.Add(step, timeStamp.Value);
            LogLoginStep(step, timeStamp.Value);
        }

        private void LogLoginStep(string stepName, TimeSpan duration)
        {
            _logger.LogTrace(TextResources.LoginTimes.LogLoginStepValue(stepName, duration));
        }
        
        private void LogLoginStepCouldNotBeFound(string stepName)
        {
            _logger.LogTrace(TextResources.LoginTimes.LoginStepWasNotRead(stepName));
        }

        private void LogRetryingLoginStep(string stepName)
        {
            _logger.LogTrace(TextResources.LoginTimes.RetryingLoginStep(stepName));
        }
        #endregion
    }
}
