/*
 * Samples latency while the current session runs and posts one summary per window of up to 60
 * seconds: the rounded average and the maximum of that window's samples. RunLatencyReporting
 * creates a new measuring service and starts it, then ReportLatency loops until the session stops.
 * Failures while measuring are logged and reported as functional events, and the loop moves on to
 * the next window. Posting failures are only logged. The shared _waitForOneMeasurement flag stays
 * set while the loop is active, so StopLatencyReporting can wait until the loop has stopped the
 * measuring service.
 */
using Engine.BusinessLogic.Results;
using Engine.BusinessLogic.SessionManagement;
using Engine.OS.Win32.Latency;
using Engine.Resources;
using SeldaFen.SessionMetrics.Clients.Latencies;

using SeldaFen.SessionMetrics.Latencies;
using MideZa.Core.Time;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.Latency
{
    public class LatencyReportingService : ILatencyReportingService
    {
        /// <summary>
        /// Length of one buffering window; all samples gathered in it are posted as a single
        /// record, so there is at most one post per window.
        /// </summary>
        const int BufferingIntervalInSeconds = 60;

        private readonly IFunctionalEventReportingService _functionalEventReportingService;
        private readonly ILatencyMeasuringServiceFactory _latencyMeasuringServiceFactory;
        /// <summary>
        /// Not readonly because RunLatencyReporting creates it. ReportLatency uses it without a
        /// check, so it must be assigned first.
        /// </summary>
        private ILatencyMeasuringService _latencyMeasuringService;
        private readonly ILatencyClient _latencyClient;
        private readonly ISessionManagement _sessionManagement;
        private readonly ITimeService _timeService;
        private readonly ILogger<LatencyReportingService> _logger;
        /// <summary>
        /// Set once measuring has started, and cleared when the loop ends or setup throws;
        /// StopLatencyReporting polls it.
        /// </summary>
        private bool _waitForOneMeasurement;

        public LatencyReportingService(
            IFunctionalEventReportingService functionalEventReportingService,
            ILatencyMeasuringServiceFactory latencyMeasuringServiceFactory,
            ILatencyClient latencyClient,
            ISessionManagement sessionManagement,
            ITimeService timeService,
            ILogger<LatencyReportingService> logger)
        {
            if (functionalEventReportingService == null)
            {
                throw new ArgumentNullException(nameof(functionalEventReportingService));
            }
            if (latencyMeasuringServiceFactory == null)
            {
                throw new ArgumentNullException(nameof(latencyMeasuringServiceFactory));
            }
            if (latencyClient == null)
            {
                throw new ArgumentNullException(nameof(latencyClient));
            }
            if (sessionManagement == null)
            {
                throw new ArgumentNullException(nameof(sessionManagement));
            }
            if (timeService == null)
            {
                throw new ArgumentNullException(nameof(timeService));
            }
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _functionalEventReportingService = functionalEventReportingService;
            _latencyMeasuringServiceFactory = latencyMeasuringServiceFactory;
            _latencyClient = latencyClient;
            _sessionManagement = sessionManagement;
            _timeService = timeService;
            _logger = logger;
        }

        public async Task RunLatencyReporting()
        {
            // When the session does not need latency, no measuring service is created and the flag
            // stays false, so StopLatencyReporting returns at once.
            if (!_sessionManagement.Session.MustReportLatency)
            {
                _logger.LogInformation(TextResources.Latency.LatencyWillNotBeReportedForLoadtests());
                return;
            }

            try
            {
                // Each run creates its own measuring service through the factory.
                _latencyMeasuringService = _latencyMeasuringServiceFactory.Create();

                //push to backend every minute
                _logger.LogInformation(TextResources.Latency.StartingLatencyMeasurements());
                _latencyMeasuringService.StartLatencyReporting();
                _waitForOneMeasurement = true;

                // Completes only after the session stops, because ReportLatency loops on
                // IsSessionRunning.
                await ReportLatency();
            }
            catch (Exception ex)
            {
                // Clearing the flag here keeps StopLatencyReporting from waiting forever when
                // setup, the loop or stopping the service throws.
                _waitForOneMeasurement = false;
                _logger.LogWarning(TextResources.Latency.ErrorReadingLatency(ex.Message));

                await ReportLatencyMeasurementFailedEvent(
                    title: TextResources.Latency.ErrorReadingLatencyTitle(),
                    description: ex.Message);
            }
        }

        private async Task ReportLatency()
        {
            // One iteration per window. An exception inside a window is reported, and the next
            // window starts while the session still runs.
            while (_sessionManagement.IsSessionRunning)
            {
                try
                {
                    //set buffering time
                    List<long> measurements = new List<long>();
                    // A window that starts at time t collects samples until t plus 60 seconds.
                    DateTime endTime = DateTime.UtcNow.AddSeconds(BufferingIntervalInSeconds);
                    // The inner loop also ends early when the session stops, so a partial window
                    // is still posted if it holds samples.
                    while (DateTime.UtcNow <= endTime && _sessionManagement.IsSessionRunning)
                    {
                        //register latency
                        long latency = await _latencyMeasuringService.LatencyInMilliseconds();
                        // Negative readings are dropped, while zero is kept as a real sample.
                        if (latency >= 0)
                        {
                            measurements.Add(latency);
                        }
                    }
                    // A window with no usable samples posts nothing.
                    if (measurements.Any())
                    {
                        //post statistics to ECE
                        await ReportLatency(measurements.ToArray());
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogWarning(TextResources.Latency.ErrorReadingLatency(ex.Message));

                    await ReportLatencyMeasurementFailedEvent(
                        title: TextResources.Latency.ErrorReadingLatencyTitle(),
                        description: ex.Message);
                }
            }

            // Clearing the flag before stopping the measuring service releases any
            // StopLatencyReporting caller.
            _waitForOneMeasurement = false;
            _logger.LogInformation(TextResources.Latency.StoppingLatencyMeasurements());
            _latencyMeasuringService.StopLatencyReporting();
        }

        /// <summary>
        /// This method does not end the loop itself; the loop ends only when IsSessionRunning turns
        /// false.
        /// </summary>
        public async Task StopLatencyReporting()
        {
            // latency task may run infinitely. we only wait during a next measurement round
            // we can't stop immediatly, while the task is in the middle of a reporting. it will stop as soon it is ready.
            // it can take some time. we just wait here until it is done.
            while (_waitForOneMeasurement)
            {
                //give some time for this thread to finish
                await Task.Delay(200);
            }
        }

        /// <summary>
        /// Swallows its own failures because it is called from catch blocks, where a second
        /// exception would escape the caller.
        /// </summary>
        private async Task ReportLatencyMeasurementFailedEvent(string title, string description)
        {
            //We can't really do something if this failes. We don't want to interfere with the app execution or seldafen engine execution, so just log it.
            try
            {
                await _functionalEventReportingService.ReportLatencyMeasurementFailedEvent(_sessionManagement.Session, title, description);
            }
            catch (Exception ex)
            {
                _logger.LogWarning(TextResources.Latency.ErrorReportingLatencyMeasurementFailedEvent(ex.Message));
            }
        }

        private async Task ReportLatency(long[] latencyValues)
        {
            // With no session, the window's values are dropped after a warning.
            if (_sessionManagement.Session == null)
            {
                _logger.LogWarning(TextResources.Latency.IgnoringLatencyWhenSessionNotRunning());
                return;
            }

            NewLatency latency = CreateNewLatencyDto(latencyValues);

            await ReportLatencyInternal(latency);
        }

        /// <summary>
        /// Client errors are only logged. No failed event is raised, and the loop continues.
        /// </summary>
        private async Task ReportLatencyInternal(NewLatency latency)
        {
            try
            {
                await _latencyClient.AddLatency(_sessionManagement.Session.SessionId, latency);

                _logger.LogInformation(TextResources.Latency.ReportedLatencyValues(latency.Value, latency.ValueMax));
            }
            catch (Exception ex)
            {
                HandleReportingException(ex);
            }
        }

        /// <summary>
        /// Needs a non-empty array, which the caller ensures with Any(). For example, [10, 21]
        /// averages 15.5, and Math.Round rounds that to 16 by banker's rounding; [0, 0] gives Value
        /// 1 and ValueMax 1 through the Math.Max floor.
        /// </summary>
        private NewLatency CreateNewLatencyDto(long[] latencyValues)
        {
            int latencyAverage = (int)Math.Round(latencyValues.Average());
            int latencyMax = (int)latencyValues.Max();

            return new NewLatency
            {
                Timestamp = _timeService.GetCurrentTime(),
                Value = Math.Max(latencyAverage, 1),
                ValueMax = Math.Max(latencyMax, 1)
            };
        }

        /// <summary>
        /// Logs a warning and rethrows nothing.
        /// </summary>
        private void HandleReportingException(Exception ex)
        {
            _logger.LogWarning(TextResources.Latency.ErrorReportingLatency(ex.Message));
        }
    }
}
