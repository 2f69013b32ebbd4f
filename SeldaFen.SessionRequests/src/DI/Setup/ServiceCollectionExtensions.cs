/*
 * Wires every session-requests client into a container by chaining each area's registration method
 * and then adding the settings singleton. Registration order does not affect resolution, because
 * the container resolves only after it is built, so the settings added last still reach the
 * clients. The container must also supply IConfiguration for the settings constructor and
 * IMicroServiceClient for SessionCountService and TestRunClient; this chain adds neither.
 */
using SeldaFen.SessionRequests.Clients;
using SeldaFen.SessionRequests.DI.Setup.AppExecutions;
using SeldaFen.SessionRequests.DI.Setup.Applications;
using SeldaFen.SessionRequests.DI.Setup.Environments;
using SeldaFen.SessionRequests.DI.Setup.Requests;
using SeldaFen.SessionRequests.DI.Setup.Requests.EngineSessions;
using SeldaFen.SessionRequests.DI.Setup.Requests.Events;
using SeldaFen.SessionRequests.DI.Setup.Requests.LoginSuccessRate;
using SeldaFen.SessionRequests.DI.Setup.Requests.Properties;
using SeldaFen.SessionRequests.DI.Setup.TestRuns;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.SessionRequests.DI.Setup
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// This method has no null check of its own; a null collection is caught by the first
        /// chained method, which throws ArgumentNullException.
        /// </summary>
        public static IServiceCollection AddSessionRequestsClientDependencies(this IServiceCollection services)
        {
            return services
                .AddSessionRequestsClientSessionRequestsDependancies()
                .AddSessionRequestsClientSessionRequestEventsDependancies()
                .AddSessionRequestsClientSessionPropertiesDependencies()
                .AddSessionRequestsClientEngineSessionsDependencies()
                .AddSessionRequestsClientEnvironmentsDependencies()
                .AddSessionRequestsClientSessionRequestLoginSuccessRateDependancies()
                .AddSessionRequestsClientAppExecutionsDependancies()
                .AddSessionRequestsClientApplicationsDependencies()
                .AddSessionRequestsClientTestRunsDependencies()
                .AddSingleton<ISessionRequestsClientSettings, SessionRequestsClientSettings>();
        }
    }
}
