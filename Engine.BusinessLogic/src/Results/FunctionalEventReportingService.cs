/*
 * Reports engine and application problems to the functional-events service as events or
 * app-execution failures. Each report carries a property list describing the machine and session:
 * the host name, plus the launcher and account id when present. Failures can also link to uploaded
 * log and screenshot content through the content ids returned by the contents service. Property
 * values and failure messages are cut to 128 characters. Failure reports, script and measurement
 * events and content uploads log a warning when the client throws and carry on. Session-discovery,
 * pause and resume events let client exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Engine.BusinessLogic.Values;
using Engine.Resources;
using Engine.ScriptRunner.Results.Values;
using JetBrains.Annotations;
using SeldaFen.ContentDelivery.Clients.Contents;
using SeldaFen.ContentDelivery.Contents;
using SeldaFen.FunctionalEvents;
using SeldaFen.FunctionalEvents.Clients.Failures;
using SeldaFen.FunctionalEvents.Clients.FunctionalEvents;
using SeldaFen.FunctionalEvents.Failures;
using SeldaFen.FunctionalEvents.FunctionalEvents;
using SeldaFen.FunctionalEvents.FunctionalEvents.Properties;
using MideZa.Core.MicroServiceClients;
using MideZa.Core.Time;
using Microsoft.Extensions.Logging;
using FunctionalEventPropertyTypes = SeldaFen.FunctionalEvents.FunctionalEventPropertyTypes;

namespace Engine.BusinessLogic.Results
{
    public class FunctionalEventReportingService : IFunctionalEventReportingService
    {
        private readonly ILogger _logger;
        private readonly IFunctionalEventClient _functionalEventsClient;
        private readonly OS.Win32.WindowsSession.IWindowsSession _windowsSession;
        private readonly ITimeService _timeService;
        private readonly IAppExecutionFailuresClient _appExecutionFailuresClient;
        private readonly IContentsClient _contentsClient;

        public FunctionalEventReportingService([NotNull] IFunctionalEventClient functionalEventsClient,
            [NotNull] OS.Win32.WindowsSession.IWindowsSession windowsSession,
            [NotNull] ITimeService timeService,
            [NotNull] ILogger<FunctionalEventReportingService> logger,
            [NotNull] IAppExecutionFailuresClient appExecutionFailuresClient,
            [NotNull] IContentsClient contentsClient)
        {
            _functionalEventsClient = functionalEventsClient ?? throw new ArgumentNullException(nameof(functionalEventsClient));
            _windowsSession = windowsSession ?? throw new ArgumentNullException(nameof(windowsSession));
            _timeService = timeService ?? throw new ArgumentNullException(nameof(timeService));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _appExecutionFailuresClient = appExecutionFailuresClient ?? throw new ArgumentNullException(nameof(appExecutionFailuresClient));
            _contentsClient = contentsClient ?? throw new ArgumentNullException(nameof(contentsClient));
        }

        public async Task ReportSessionDiscoveryError(Func<string, string> descriptionGenerator,
            FunctionalEventTypes functionalEventType, Guid? testRunId)
        {
            // The account is written as "domain/user" and handed to the caller's generator, which
            // builds the event text around it.
            string account = $"{_windowsSession.Domain}/{_windowsSession.UserName}";
            string eventDescription = descriptionGenerator(account);
            _logger.LogInformation(TextResources.Results.SessionDiscoveryError(eventDescription));

            // Session discovery has no discovered session, so the properties come only from the
            // local Windows session: the host, the account and the description.
            var failureEvent = new NewFunctionalEvent
            {
                TestRunId = testRunId,
                Created = _timeService.GetCurrentTime(),
                EventType = functionalEventType,
                Properties = GetSessionDiscoveryFailureEventProperties(eventDescription)
            };

            // This call is not wrapped in a try block, so a client failure propagates to the
            // caller.
            await _functionalEventsClient.CreateFunctionalEvent(failureEvent);
        }

        public async Task ReportEnginePaused(IDiscoveredSession session)
        {
            if (session == null) throw new ArgumentNullException(nameof(session));

            await PostSessionEvent(session, FunctionalEventTypes.EnginePaused, TextResources.Execution.EnginePaused());
        }

        public async Task ReportEngineResumed(IDiscoveredSession session)
        {
            if (session == null) throw new ArgumentNullException(nameof(session));

            await PostSessionEvent(session, FunctionalEventTypes.EngineResumed, TextResources.Execution.EngineResumed());
        }

        public async Task ReportApplicationError(IDiscoveredSession session,
            AppScriptExecution request,
            string message,
            string output, byte[] screenshotBytes)
        {
            if (session == null) throw new ArgumentNullException(nameof(session));
            if (request == null) throw new ArgumentNullException(nameof(request));
            if (string.IsNullOrWhiteSpace(message))
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(message));

            _logger.LogInformation(TextResources.Results.ApplicationError(message));

            // The list is copied into a mutable List so that log and screenshot properties can be
            // appended after the session properties.
            var functionalEventProperties = new List<NewFunctionalEventProperty>(GetSessionEventProperties(session));
            Guid? testRunIdNullable = session.SessionRequest?.TestRunId;

            var contentProperties = new List<ContentProperty>();
            // TestRunId is added only when the session request exists and has one. AppExecutionId
            // and the "app_failure" name are always added. The same list tags both the log upload
            // and the screenshot upload.
            if (session.SessionRequest?.TestRunId != null)
            {
                contentProperties.Add(new ContentProperty { PropertyId = "TestRunId", Value = session.SessionRequest.TestRunId.Value.ToString() });
            }
            contentProperties.Add(new ContentProperty { PropertyId = "AppExecutionId", Value = request.AppExecutionId.ToString() });
            contentProperties.Add(new ContentProperty { PropertyId = "Name", Value = "app_failure" });

            // An empty or null output uploads no log. If an upload fails, SaveContent returns null
            // and the property is left out, but the failure is still reported without it.
            if (!string.IsNullOrEmpty(output))
            {
                await AddLogFileProperty(functionalEventProperties, request, output, contentProperties);
            }

            if (screenshotBytes != null)
            {
                await AddScreenshotProperty(functionalEventProperties, screenshotBytes, $"screenshot.jpg", contentProperties);
            }

            var failure = new NewAppExecutionFailure
            {
                EnvironmentId = request.EnvironmentId,
                ApplicationId = request.AppId,
                AppExecutionId = request.AppExecutionId,
                TestRunId = testRunIdNullable,
                Title = TextResources.Results.ApplicationExecutionError(),
                Created = _timeService.GetCurrentTime(),
                Message = GetValidatedPropertyValue(message),
                FunctionalEventProperties = functionalEventProperties.ToArray(),
                IsInternalError = false
            };

            await ReportApplicationErrorInternal(failure);
        }

        /// <summary>
        /// Unlike ReportApplicationError, the arguments are not checked here. No log or screenshot
        /// content is attached, and the failure is flagged as internal.
        /// </summary>
        public async Task ReportAppExecutionAbandoned(IDiscoveredSession session, AppScriptExecution request, string message)
        {
            _logger.LogInformation(TextResources.Results.ApplicationError(message));

            var functionalEventProperties = new List<NewFunctionalEventProperty>(GetSessionEventProperties(session));
            Guid? testRunIdNullable = session.SessionRequest?.TestRunId;

            var failure = new NewAppExecutionFailure
            {
                EnvironmentId = request.EnvironmentId,                
                ApplicationId = request.AppId,
                AppExecutionId = request.AppExecutionId,
                TestRunId = testRunIdNullable,
                Title = TextResources.Results.ApplicationExecutionError(),
                Created = _timeService.GetCurrentTime(),
                Message = GetValidatedPropertyValue(message),
                FunctionalEventProperties = functionalEventProperties.ToArray(),
                IsInternalError = true
            };

            await ReportApplicationErrorInternal(failure);
        }

        public async Task ReportScriptEvent(IDiscoveredSession session, AppScriptExecution request, string title, string description)
        {
            var failureEvent = new NewFunctionalEvent
            {
                Created = _timeService.GetCurrentTime(),
                EventType = FunctionalEventTypes.ScriptEvent,
                TestRunId = session.SessionRequest?.TestRunId,
                Title = title,
                Properties = GetProperties(session, request, title, description),
                EnvironmentId = session.EnvironmentId,
            };
            await PostFunctionalEvent(failureEvent);
        }

        /// <summary>
        /// Passing a null request and title means the event carries no ApplicationId property and
        /// GetProperties writes no log line. Only the session properties and the description are
        /// sent.
        /// </summary>
        public async Task ReportLoginTimeMeasurementFailedEvent(IDiscoveredSession session, string title, string description)
        {
            var failureEvent = new NewFunctionalEvent
            {
                Created = _timeService.GetCurrentTime(),
                EnvironmentId = session.EnvironmentId,
                TestRunId = session.SessionRequest?.TestRunId,
                Title = title,
                EventType = FunctionalEventTypes.LoginTimeMeasurementFailed,
                Properties = GetProperties(session, null, null, description)
            };
            await PostFunctionalEvent(failureEvent);
        }

        public async Task ReportLatencyMeasurementFailedEvent(IDiscoveredSession session, string title, string description)
        {
            var failureEvent = new NewFunctionalEvent
            {
                Created = _timeService.GetCurrentTime(),
                EnvironmentId = session.EnvironmentId,
                TestRunId = session.SessionRequest?.TestRunId,
                Title = title,
                EventType = FunctionalEventTypes.LatencyMeasurementFailed,
                Properties = GetProperties(session, null, null, description)
            };
            await PostFunctionalEvent(failureEvent);
        }

        /// <summary>
        /// Any exception from the failures client is logged as a warning and swallowed, so
        /// reporting an application error never fails the caller.
        /// </summary>
        private async Task ReportApplicationErrorInternal(NewAppExecutionFailure appFailure)
        {
            try
            {                                                              
                await _appExecutionFailuresClient.CreateAppExecutionFailure(appFailure);
            }
            catch (Exception ex)
            {
                LogError(TextResources.Results.ErrorSendingExecutionErrorEvent(), ex);
            }
        }

        private async Task PostFunctionalEvent(NewFunctionalEvent @event)
        {
            try
            {
                await _functionalEventsClient.CreateFunctionalEvent(@event);
            }
            catch (Exception ex)
            {
                LogError(TextResources.Results.ErrorSendingScriptEvent(), ex);
            }
        }

        private async Task AddLogFileProperty(IList<NewFunctionalEventProperty> functionalEventProperties, AppScriptExecution request, string scriptLog, List<ContentProperty> contentProperties)
        {
            if (functionalEventProperties == null) throw new ArgumentNullException(nameof(functionalEventProperties));
            if (request == null) throw new ArgumentNullException(nameof(request));
            if (string.IsNullOrEmpty(scriptLog)) throw new ArgumentException($"Value cannot be null or empty.", nameof(scriptLog));

            // The log is uploaded as UTF-8 text named after the execution, e.g. "Log
            // <AppExecutionId>.txt".
            var fileName = $"Log {request.AppExecutionId}.txt";
            var contentId = await SaveContent(Encoding.UTF8.GetBytes(scriptLog), fileName, ContentTypes.Log, contentProperties);
            if (contentId != null)
            {
                // The event property holds the stored content's id as a string, linking the
                // failure to the uploaded log.
                var logFileProperty = CreateProperty(FunctionalEventPropertyTypes.LogFile, contentId.ToString());
                functionalEventProperties.Add(logFileProperty);
            }
        }

        private async Task AddScreenshotProperty(IList<NewFunctionalEventProperty> functionalEventProperties, byte[] screenshotBytes, string fileName, List<ContentProperty> contentProperties)
        {
            var contentId = await SaveContent(screenshotBytes, fileName, ContentTypes.Screenshot, contentProperties);
            if (contentId != null)
            {
                var property = CreateProperty(FunctionalEventPropertyTypes.Screenshot, contentId.ToString());
                functionalEventProperties.Add(property);
            }
        }

        /// <summary>
        /// Returns the id the contents service assigned to the stored content, or null when the
        /// upload throws. Callers rely on null to skip adding the property.
        /// </summary>
        private async Task<Guid?> SaveContent(byte[] bytes, string fileName, ContentTypes type, List<ContentProperty> contentProperties)
        {
            if (bytes == null) throw new ArgumentNullException(nameof(bytes));

            var newContent = new NewContent
            {
                ContentBytes = bytes,
                FileName = fileName,
                ContentType = type,
                ContentProperties = contentProperties.ToArray()
            };

            // Only screenshots get a Purpose. Log content is sent without one.
            if (type == ContentTypes.Screenshot)
            {
                newContent.Purpose = Purposes.FunctionalEventScreenshot; //because screenshots are also uploaded from the App
            }

            try
            {
                var storedContent = await _contentsClient.CreateContent(newContent);
                return storedContent.Resource.ContentId;
            }
            catch (Exception ex)
            {
                LogError(TextResources.Results.ErrorPostingContent(), ex);
                return null;
            }
        }

        private NewFunctionalEventProperty[] GetSessionDiscoveryFailureEventProperties(string eventDescription)
        {
            return new[]
                {
                    CreateProperty(FunctionalEventPropertyTypes.Target, _windowsSession.HostName),
                    CreateProperty(FunctionalEventPropertyTypes.AccountName, $"{_windowsSession.Domain}/{_windowsSession.UserName}"),
                    CreateProperty(FunctionalEventPropertyTypes.Description, GetValidatedPropertyValue(eventDescription))
                };
        }

        /// <summary>
        /// Builds the property list in a fixed order: the session properties, then ApplicationId
        /// when a request is given, then the description when it has non-whitespace text. The title
        /// is not added as a property, but when present it is logged together with the description.
        /// </summary>
        private NewFunctionalEventProperty[] GetProperties(IDiscoveredSession session, AppScriptExecution request, string title, string description)
        {
            var propList = new List<NewFunctionalEventProperty>();
            propList.AddRange(GetSessionEventProperties(session));
            
            if (request != null)
            {
                propList.Add(CreateProperty(FunctionalEventPropertyTypes.ApplicationId, request.AppId.ToString()));
            }

            if (!String.IsNullOrWhiteSpace(title))
            {
                _logger.LogInformation(TextResources.Results.ScriptEventWithDescription(title, description));
            }

            if (!string.IsNullOrWhiteSpace(description))
            {
                propList.Add(new NewFunctionalEventProperty
                {
                    PropertyType = FunctionalEventPropertyTypes.Description,
                    Value = GetValidatedPropertyValue(description),
                });
            }
            return propList.ToArray();
        }

        /// <summary>
        /// Target is always the first entry. Launcher is added only for a non-empty name and
        /// AccountId only for a non-empty Guid, so a session without either yields a single
        /// property.
        /// </summary>
        private NewFunctionalEventProperty[] GetSessionEventProperties(IDiscoveredSession session)
        {
            var propList = new List<NewFunctionalEventProperty>(new[]
            {
                CreateProperty(FunctionalEventPropertyTypes.Target, _windowsSession.HostName)
            });

            if (!string.IsNullOrEmpty(session.LauncherName))
            {
                propList.Add(CreateProperty(FunctionalEventPropertyTypes.Launcher, session.LauncherName));
            }

            if (session.AccountId != Guid.Empty)
            {
                propList.Add(CreateProperty(FunctionalEventPropertyTypes.AccountId, session.AccountId.ToString()));
            }
            
            return propList.ToArray();
        }

        /// <summary>
        /// Property values must be not more than 128 characters
        /// </summary>
        private static NewFunctionalEventProperty CreateProperty(FunctionalEventPropertyTypes type, string value)
        {
            return new NewFunctionalEventProperty
            {
                PropertyType = type,
                Value = GetValidatedPropertyValue(value)
            };
        }

        /// <summary>
        /// Property values must be not more than 128 characters
        /// </summary>
        private static string GetValidatedPropertyValue(string eventDescription)
        {
            // Values over the limit are silently truncated, not rejected. A null value throws at
            // the Length access.
            const int maxPropertyLength = 128;
            if (eventDescription.Length > maxPropertyLength)
                return eventDescription.Substring(0, maxPropertyLength);

            return eventDescription;
        }

        /// <summary>
        /// Only the exception message is logged, at warning level. The stack trace is not recorded.
        /// </summary>
        private void LogError(string message, Exception ex)
        {
            _logger.LogWarning(message + ": " + ex.Message);
        }

        /// <summary>
        /// Shared by the pause and resume reports. It is not wrapped in a try block, so client
        /// failures propagate to their callers.
        /// </summary>
        private async Task PostSessionEvent(IDiscoveredSession session, FunctionalEventTypes eventType, string title)
        {
            var failureEvent = new NewFunctionalEvent
            {
                TestRunId = session.SessionRequest?.TestRunId,
                EnvironmentId = session.EnvironmentId,
                Title = title,
                Created = _timeService.GetCurrentTime(),
                EventType = eventType,
                Properties = GetSessionEventProperties(session)
            };

            await _functionalEventsClient.CreateFunctionalEvent(failureEvent);
        }
    }
}
