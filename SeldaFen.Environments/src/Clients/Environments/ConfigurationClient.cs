/*
 * Reads and updates the configuration of one environment through a shared microservice client. The
 * constructor captures the host once. Both public methods reject an empty environment id, then
 * build the same environment-scoped path and append it to that host.
 */
using SeldaFen.Environments.Environments.Configurations;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public class ConfigurationClient : IConfigurationClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>
        /// Both dependencies are checked for null before settings.Host is read, so a null settings
        /// fails with ArgumentNullException rather than NullReferenceException.
        /// </summary>
        public ConfigurationClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (microServiceClient == null)
            {
                throw new ArgumentNullException(nameof(microServiceClient));
            }

            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public async Task<Configuration> GetByEnvironmentIdAsync(Guid environmentId)
        {
            // The method is async, so this exception reaches the caller through the returned task,
            // not at the call itself.
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            var url = GetByIdUrl(environmentId);

            return await _microServiceClient.Get<Configuration>(_baseUrl.Append(url));
        }

        public async Task Update(Guid environmentId, ConfigurationUpdate configurationUpdate)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            var url = GetByIdUrl(environmentId);

            await _microServiceClient.Update(_baseUrl.Append(url), configurationUpdate);
        }

        private string GetBaseUrl()
        {
            return "/api/environments";
        }

        /// <summary>
        /// For id 1b4e28ba-2fa1-11d2-883f-0016d3cca427 this yields
        /// /api/environments/1b4e28ba-2fa1-11d2-883f-0016d3cca427/configuration, since Guid
        /// interpolation uses the hyphenated form.
        /// </summary>
        private string GetByIdUrl(Guid environmentId)
        {
            return $"{GetBaseUrl()}/{environmentId}/configuration";
        }
    }
}
