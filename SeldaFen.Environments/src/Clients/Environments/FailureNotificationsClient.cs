/*
 * Reads and updates failure notifications on the environments service: all of them, those of one
 * environment, or one by id. Each public method validates its ids, builds a relative path and
 * appends it to the host taken from the settings in the constructor. It then forwards the call to
 * the shared microservice client. GetById and Update share GetSingleUrl, so both address the same
 * api/failureNotifications/{id} resource.
 */
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using SeldaFen.Environments.Environments.FailureNotifications;
using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Environments
{
    public sealed class FailureNotificationsClient : IFailureNotificationsClient
    {
        readonly IMicroServiceClient _microServiceClient;
        readonly Uri _baseUrl;

        public FailureNotificationsClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
        {
            if (microServiceClient == null) throw new ArgumentNullException(nameof(microServiceClient));
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public async Task<FailureNotification[]> GetByEnvironment(Guid environmentId)
        {
            // Guid.Empty is rejected with an ArgumentException before a request is made; the same
            // guard comes first in GetById and Update.
            if (environmentId == Guid.Empty) throw new ArgumentException(nameof(environmentId));
            string url = string.Format("api/environments/{0}/failureNotifications", environmentId);
            return await _microServiceClient.Get<FailureNotification[]>(_baseUrl.Append(url));
        }

        public async Task<FailureNotification[]> GetAll()
        {
            return await _microServiceClient.Get<FailureNotification[]>(_baseUrl.Append("api/failureNotifications"));
        }

        public async Task<FailureNotification> GetById(Guid failureNotificationId)
        {
            if (failureNotificationId == Guid.Empty) throw new ArgumentException(nameof(failureNotificationId));
            string url = GetSingleUrl(failureNotificationId);
            return await _microServiceClient.Get<FailureNotification>(_baseUrl.Append(url));
        }

        public async Task Update(Guid failureNotificationId, FailureNotificationUpdate failureNotificationUpdate)
        {
            if (failureNotificationId == Guid.Empty) throw new ArgumentException(nameof(failureNotificationId));
            // Both arguments are checked before the URL is built, so an invalid call never reaches
            // the service.
            if (failureNotificationUpdate == null) throw new ArgumentNullException(nameof(failureNotificationUpdate));
            string url = GetSingleUrl(failureNotificationId);
            await _microServiceClient.Update(_baseUrl.Append(url),failureNotificationUpdate);
        }

        /// <summary>
        /// string.Format renders the Guid in its default form of 32 hex digits with hyphens.
        /// </summary>
        private static string GetSingleUrl(Guid failureNotificationId)
            => string.Format("api/failureNotifications/{0}", failureNotificationId);
    }
}
