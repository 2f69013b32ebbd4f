/*
 * Logs a warning for each retried request, using the Delay and RetryCount values that OnRetry in
 * HttpClientBuilderExtensions stores in the request's Polly execution context. Nothing is logged
 * unless both keys are present with the expected types. The request is always passed on unchanged.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Polly;

namespace MideZa.HttpClients
{
    public class PollyLogger : DelegatingHandler
    {
        private readonly ILogger<PollyLogger> _logger;
        
        public PollyLogger(ILogger<PollyLogger> logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var context = request.GetPolicyExecutionContext();
            // Until OnRetry has run for this execution the keys are absent, so no warning is
            // written.
            if (context.TryGetValue("Delay", out var delayObject) && delayObject is TimeSpan delay &&
                context.TryGetValue("RetryCount", out var retryCountObject) && retryCountObject is int retryCount)
            {
                _logger.LogWarning("Retry {Attempt} for {HttpMethod} request to {Uri} with {DelayInMilliseconds}ms delay",
                                   retryCount, request.Method, request.RequestUri, delay.TotalMilliseconds);
            }

            return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }
    }
}
