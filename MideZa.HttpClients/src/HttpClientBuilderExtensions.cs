/*
 * Adds a Polly wait-and-retry policy for transient HTTP errors to an HttpClient builder, using
 * exponential backoff plus random jitter. CalculateDelay computes the delay for each attempt.
 * OnRetry stores that delay and the retry number in the Polly context, where PollyLogger reads
 * them to log each retry.
 */
using System;
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;
using Polly;

namespace MideZa.HttpClients
{
    public static class HttpClientBuilderExtensions
    {
        public static IHttpClientBuilder AddTransientHttpErrorPolicy(this IHttpClientBuilder httpClientBuilder,
                                                                     int maxRetries,
                                                                     int retryDelayInMs,
                                                                     int retryJitterInMs,
                                                                     double exponentialDelayBase = 2.0)
        {
            // Each bound is checked before the policy is built, so bad configuration fails at
            // registration. A base of exactly 1.0 is allowed and gives a constant delay plus
            // jitter.
            if (maxRetries <= 0)
                throw new ArgumentOutOfRangeException(nameof(maxRetries), "Must be greater than zero");
            if (retryDelayInMs <= 0)
                throw new ArgumentOutOfRangeException(nameof(retryDelayInMs), "Must be greater than zero");
            if (retryJitterInMs <= 0)
                throw new ArgumentOutOfRangeException(nameof(retryJitterInMs), "Must be greater than zero");
            if (exponentialDelayBase < 1.0)
                throw new ArgumentOutOfRangeException(nameof(exponentialDelayBase), "Must be greater than or equal to 1.0");

            return httpClientBuilder.AddTransientHttpErrorPolicy(policyBuilder =>
            {
                // One Random is created per policy built by the factory and is shared by every
                // delay calculation of that policy.
                var jitterSource = new Random();
                return policyBuilder.WaitAndRetryAsync(maxRetries,
                                                       retryAttempt => CalculateDelay(retryDelayInMs, retryJitterInMs, exponentialDelayBase, retryAttempt, jitterSource),
                                                       OnRetry);
            });
        }

        private static TimeSpan CalculateDelay(int retryDelayInMs, int retryJitterInMs, double exponentialDelayBase, int retryAttempt, Random jitterSource)
        {
            // Example: a 100ms delay, base 2.0 and jitter 50 on attempt 3 give 100 * 8 = 800ms
            // plus 0 to 49ms, because Next excludes its upper bound.
            var delay = retryDelayInMs * Math.Pow(exponentialDelayBase, retryAttempt) + jitterSource.Next(0, retryJitterInMs);
            return TimeSpan.FromMilliseconds(delay);
        }

        private static void OnRetry(DelegateResult<HttpResponseMessage> result, TimeSpan delay, int retryCount, Context context)
        {
            context["Delay"] = delay;
            context["RetryCount"] = retryCount;
        }
    }
}
