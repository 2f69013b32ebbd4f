/*
 * Registers TestRunClient as the singleton ITestRunService and sets up its TestRunClientOptions,
 * either from configuration or from a caller-supplied delegate. Both overloads also attach
 * data-annotation validation to the options.
 */
using System;
using SeldaFen.LoadTests.Contract;
using MideZa.Core.Extensions.Configuration;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.LoadTests.Client
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddLoadTestClient(
            this IServiceCollection services,
            IConfiguration configuration)
        {
            services
                .AddOptions<TestRunClientOptions>()
                .Configure(options =>
                {
                    // This delegate runs only when the options value is first built, so a missing
                    // or malformed URL string makes the Uri constructor throw at that point, not
                    // at registration.
                    options.BaseUri = new Uri(configuration.GetMicroServiceUrl("Services:LoadTestsUrl", "ServerUrl"));
                })
                .ValidateDataAnnotations();

            // Because the client is a singleton, its constructor reads the options once, and the
            // base URI stays fixed for the container's lifetime.
            return services.AddSingleton<ITestRunService, TestRunClient>();
        }

        public static IServiceCollection AddLoadTestClient(this IServiceCollection services, Action<TestRunClientOptions> options)
        {
            services
                .AddOptions<TestRunClientOptions>()
                .Configure(options)
                .ValidateDataAnnotations();

            return services.AddSingleton<ITestRunService, TestRunClient>();
        }
    }
}
