using System;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.SessionMetrics.Clients.Environments
{
    /// <summary>
    /// Typed client for the environments endpoints. Every request is resolved against the host
    /// taken from the settings at construction.
    /// </summary>
    public sealed class EnvironmentsClient : IEnvironmentsClient
    {
        /// <summary>
        /// Relative path, appended to that host for both listing and deleting.
        /// </summary>
        private const string EnvironmentsUrl = "api/environments";

        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>
        /// Creates a new instance of <see cref="Clients.Environments.EnvironmentsClient"/> based on the provided client and settings.
        /// </summary>
        /// <param name="microServiceClient">The client to use to call the service</param>
        /// <param name="settings">SeldaFen.SessionMetrics settings</param>
        /// <exception cref="ArgumentNullException"></exception>
        public EnvironmentsClient(IMicroServiceClient microServiceClient, ISessionMetricsClientSettings settings)
        {
            // settings is checked before microServiceClient, so when both are null the exception
            // names settings. Only settings.Host is kept.
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
            _baseUrl = settings.Host;
        }


        /// <summary>
        /// Fetches al the environment Id's
        /// </summary>
        /// <returns>An array of assigned environment Id's</returns>
        public async Task<Guid[]> GetAllEnvironments()
        {
            // Returns the ids as the service sends them, with no filtering or paging on this side.
            return await _microServiceClient.Get<Guid[]>(_baseUrl.Append($"{EnvironmentsUrl}"));
        }


        /// <summary>
        /// Deletes an environment
        /// </summary>
        /// <param name="environmentId">The environment id to delete</param>
        /// <returns>Task that completes when done</returns>
        /// <exception cref="ArgumentException"></exception>
        public async Task DeleteEnvironment(Guid environmentId)
        {
            // Guid.Empty is refused before any URL is built, so no request is sent for it.
            if (environmentId == Guid.Empty) throw new ArgumentException(nameof(environmentId));

            // For example "api/environments/0f8fad5b-d9cb-469f-a165-70867728950e", using the
            // default Guid format.
            var urlToSave = $"{EnvironmentsUrl}/{environmentId}";

            await _microServiceClient.Delete(_baseUrl.Append(urlToSave));
        }
    }
}
