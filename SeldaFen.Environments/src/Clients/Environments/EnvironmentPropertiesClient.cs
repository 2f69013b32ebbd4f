/*
 * Gives create, read, update and delete access to the properties attached to an environment. Two
 * path builders split the work: the collection path serves listing and creation, and the
 * single-item path, which adds the property id, serves fetch, update and delete. Each public
 * method validates its arguments before any request, rejecting an empty environment id, a null or
 * whitespace property id and a null payload. It then forwards the host-joined path to the shared
 * microservice client.
 */
using SeldaFen.Environments.Environments.Properties;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public class EnvironmentPropertiesClient : IEnvironmentPropertiesClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        /// <summary>
        /// Fails fast on a missing client or settings, so later calls can use both fields without
        /// further checks.
        /// </summary>
        public EnvironmentPropertiesClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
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

        /// <summary>
        /// Reads the collection path, so the result is the whole set of properties for that
        /// environment, deserialized as an array.
        /// </summary>
        public async Task<EnvironmentProperty[]> GetByEnvironment(Guid environmentId)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            var url = GetCollectionUrl(environmentId);

            return await _microServiceClient.Get<EnvironmentProperty[]>(_baseUrl.Append(url));
        }

        public async Task<EnvironmentProperty> GetById(Guid environmentId, string environmentPropertyId)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            // Property ids are strings, not Guids, so the check covers null, empty and
            // whitespace-only text; an id of a single space is refused just like null.
            if (string.IsNullOrWhiteSpace(environmentPropertyId))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(environmentPropertyId));
            }

            var url = GetSingleUrl(environmentId, environmentPropertyId);

            return await _microServiceClient.Get<EnvironmentProperty>(_baseUrl.Append(url));
        }

        /// <summary>
        /// Targets the collection path rather than the single path because no property id exists
        /// yet. The creation response is returned unchanged, so the caller can read what the client
        /// reports about the new item.
        /// </summary>
        public async Task<MideZa.Core.MicroServiceClients.IHttpCreationResponse>  Create(Guid environmentId, NewEnvironmentProperty newEnvironmentProperty)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            if (newEnvironmentProperty == null)
            {
                throw new ArgumentNullException(nameof(newEnvironmentProperty));
            }

            var url = GetCollectionUrl(environmentId);

            return await _microServiceClient.Create(_baseUrl.Append(url), newEnvironmentProperty);
        }

        /// <summary>
        /// The three guards run in parameter order before the path is built, so the first bad
        /// argument decides which exception the caller sees.
        /// </summary>
        public async Task Update(Guid environmentId, string environmentPropertyId, EnvironmentPropertyUpdate environmentPropertyUpdate)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            if (string.IsNullOrWhiteSpace(environmentPropertyId))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(environmentPropertyId));
            }

            if (environmentPropertyUpdate == null)
            {
                throw new ArgumentNullException(nameof(environmentPropertyUpdate));
            }

            var url = GetSingleUrl(environmentId, environmentPropertyId);

            await _microServiceClient.Update(_baseUrl.Append(url), environmentPropertyUpdate);
        }

        /// <summary>
        /// Needs both ids because it targets one property; only the path is passed to Delete, with
        /// no body.
        /// </summary>
        public async Task Delete(Guid environmentId, string environmentPropertyId)
        {
            if (environmentId == Guid.Empty)
            {
                throw new ArgumentException(nameof(environmentId));
            }

            if (string.IsNullOrWhiteSpace(environmentPropertyId))
            {
                throw new ArgumentException("Value cannot be null or whitespace.", nameof(environmentPropertyId));
            }

            var url = GetSingleUrl(environmentId, environmentPropertyId);

            await _microServiceClient.Delete(_baseUrl.Append(url));
        }

        private static string GetCollectionUrl(Guid environmentId)
        {
            return $"api/environments/{environmentId}/properties";
        }

        /// <summary>
        /// Repeats the collection path and adds the property id as the last segment, e.g.
        /// environment g and property colour give api/environments/g/properties/colour.
        /// </summary>
        private static string GetSingleUrl(Guid environmentId, string environmentPropertyId)
        {
            return $"api/environments/{environmentId}/properties/{environmentPropertyId}";
        }
    }
}
