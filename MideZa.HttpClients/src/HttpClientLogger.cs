/*
 * Times each request passing through the handler pipeline and logs the outcome under an
 * HttpRequest scope. A completed response is logged with its method, URI, numeric and named status
 * code, and elapsed time. It is logged at Warning when the time reaches the configured threshold
 * and at Information otherwise. An exception from the inner handlers is logged as an error with
 * its type and elapsed time, then rethrown.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace MideZa.HttpClients
{
    public class HttpClientLogger : DelegatingHandler
    {
        private readonly IOptions<LoggingSettings> _settings;
        private readonly ILogger<HttpClientLogger> _logger;

        public HttpClientLogger(IOptions<LoggingSettings> settings, ILogger<HttpClientLogger> logger)
        {
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            using (_logger.BeginScope("HttpRequest"))
            {
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
                    stopwatch.Stop();

                    // The comparison is inclusive: with a 500ms threshold, a 500ms call logs a
                    // Warning and a 499ms call logs Information. The settings are read through
                    // Value on every request.
                    var logLevel = stopwatch.ElapsedMilliseconds >= _settings.Value.WarningThresholdInMilliseconds
                        ? LogLevel.Warning
                        : LogLevel.Information;

                    _logger.Log(logLevel,
                                "{HttpMethod} request to {Uri} - {StatusCode} {Response} - {DurationInMilliseconds}ms (Threshold is {ThresholdInMilliseconds}ms)",
                                request.Method,
                                request.RequestUri,
                                (int)response.StatusCode,
                                response.StatusCode,
                                stopwatch.ElapsedMilliseconds,
                                _settings.Value.WarningThresholdInMilliseconds);

                    return response;
                }
                catch (Exception exception)
                {
                    _logger.LogError($"Exception ({exception.GetType().FullName}) thrown while making {request.Method} request to {request.RequestUri} after {stopwatch.ElapsedMilliseconds}");
                    // A bare throw keeps the original exception and stack trace for callers and
                    // outer handlers.
                    throw;
                }
            }
        }
    }
}
