/*
 * Reads and replaces the single license resource at /api/license on the configured host, through
 * the injected IMicroServiceClient. Unlike the other clients, these methods are not async and
 * return the client's task directly. As a result, a null update throws at the call instead of
 * inside the returned task.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.Applications.Licenses;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.Applications.Clients.Licenses
{
    public class LicenseClient : ILicenseClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public LicenseClient(IMicroServiceClient microServiceClient, IApplicationsClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient ??
                                  throw new ArgumentNullException(nameof(microServiceClient));
        }

        public Task<License> GetLicense()
        {
            return _microServiceClient.Get<License>(_baseUrl.Append(GetUrl()));
        }

        public Task UpdateLicense(LicenseUpdate licenseUpdate)
        {
            if (licenseUpdate == null) throw new ArgumentNullException(nameof(licenseUpdate));
            return _microServiceClient.Update(_baseUrl.Append(GetUrl()), licenseUpdate);
        }

        /// <summary>
        /// Takes no parameters, so every call targets the same fixed path.
        /// </summary>
        private static string GetUrl()
        {
            return "/api/license";
        }
    }
}
