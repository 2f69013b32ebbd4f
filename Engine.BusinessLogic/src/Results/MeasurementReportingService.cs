/*
 * Logs one timer measurement from an app script execution and posts it to the virtual-user results
 * service under that execution's id. SendResultToServer writes a local log line, maps the result
 * to a NewMeasurement and sends it. A failed post is logged as a warning instead of being thrown,
 * so measurement reporting never interrupts the caller.
 */
using System;
using System.Threading.Tasks;
using Engine.BusinessLogic.Values;
using Engine.Resources;
using Engine.ScriptRunner.Results.Values;
using SeldaFen.VirtualUserResults.Clients.Measurements;
using SeldaFen.VirtualUserResults.Dtos.Measurements;
using Microsoft.Extensions.Logging;

namespace Engine.BusinessLogic.Results
{
    public class MeasurementReportingService : IMeasurementReportingService
    {
        private readonly ILogger<MeasurementReportingService> _logger;
        private readonly IMeasurementsByAppExecutionService _measurementsService;

        public MeasurementReportingService(
            IMeasurementsByAppExecutionService measurementsService,
            ILogger<MeasurementReportingService> logger)
        {
            _measurementsService = measurementsService ??
                                   throw new ArgumentNullException(nameof(measurementsService));
            _logger = logger ??
                      throw new ArgumentNullException(nameof(logger));
        }
        
        public async Task SendResultToServer(AppScriptExecution executionRequest, MeasurementResult timerResult)
        {
            // The result is logged before sending, so the local log has it even when the post
            // fails.
            LogResult(timerResult);
            NewMeasurement appMeasurement = CreateNewMeasurement(executionRequest, timerResult);
            try
            {
                await _measurementsService.AddMeasurementByAppExecution(executionRequest.AppExecutionId, appMeasurement);
            }
            catch (Exception ex)
            {
                // Only the exception message is kept, at warning level. The measurement itself is
                // not retried.
                LogError(TextResources.Results.ErrorSendingResult(), ex);
            }
        }

        private NewMeasurement CreateNewMeasurement(AppScriptExecution executionRequest, MeasurementResult timerResult)
        {
            // The session and application come from the execution request. The measurement id,
            // duration and start time come from the timer result, with Result used as the duration
            // and TimeStamp as the start.
            var posted = new NewMeasurement
            {
                SessionId = executionRequest.SessionId,
                ApplicationId = executionRequest.AppId,
                MeasurementId = timerResult.MeasurementId,
                Duration = timerResult.Result,
                StartTime = timerResult.TimeStamp
            };
            return posted;
        }

        private void LogError(string message, Exception ex)
        {
            _logger.LogWarning(message + ": " + ex.Message);
        }

        private void LogResult(MeasurementResult result)
        {
            // The id is padded on the right to 20 characters and the duration on the left to 10,
            // so values line up in columns. A Result of 350 prints as seven spaces followed by
            // "350ms".
            _logger.LogInformation($"TIMER: {result.TimeStamp:HH:mm:ss}  {result.MeasurementId.PadRight(20)} = {result.Result.ToString().PadLeft(10)}ms");
        }
    }
}
