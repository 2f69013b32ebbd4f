using System;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.LoginSteps;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.SessionMetrics.Clients.LoginSteps
{
    /// <summary>
    /// Read-only client for login step keys. Both calls are GETs against the host taken from
    /// settings at construction.
    /// </summary>
    public sealed class LoginStepsClient : ILoginStepsClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>
        /// Creates a new instance of <see cref="LoginStepsClient"/> based on the provided client and settings.
        /// </summary>
        /// <param name="microServiceClient">The client to use to call the service</param>
        /// <param name="settings">SeldaFen.SessionMetrics settings</param>
        /// <exception cref="ArgumentNullException"></exception>
        public LoginStepsClient(IMicroServiceClient microServiceClient, ISessionMetricsClientSettings settings)
        {
            // settings is checked before microServiceClient, so when both are null the exception
            // names settings.
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }

        /// <summary>
        /// Fetches al the login step keys
        /// </summary>
        /// <returns>An array of assigned login step keys</returns>
        public async Task<LoginStepKey[]> GetAllLoginStepKeys()
        {
            // Lists keys across all environments from "api/loginSteps".
            return await _microServiceClient.Get<LoginStepKey[]>(_baseUrl.Append($"api/loginSteps"));
        }

        /// <summary>
        /// Fetches al the login step keys from a certain environment
        /// </summary>
        /// <param name="environmentId">The environment id to fetch the login step keys from</param>
        /// <returns>An array of assigned login step keys from a certain environment </returns>
        /// <exception cref="ArgumentException"></exception>
        public async Task<LoginStepKey[]> GetLoginStepKeysByEnvironment(Guid environmentId)
        {
            // Guid.Empty is refused before the request is built.
            if (environmentId == Guid.Empty) throw new ArgumentException(nameof(environmentId));

            // The environment is a path segment, not a query filter:
            // "api/environments/{environmentId}/loginSteps".
            return await _microServiceClient.Get<LoginStepKey[]>(_baseUrl.Append($"api/environments/{environmentId}/loginSteps"));
        }
    }
}
