/*
 * Reads and replaces the single license resource of the service. Both calls use the same fixed
 * path appended to the host taken from settings, and neither takes an id.
 */
using SeldaFen.Environments.Licenses;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

using System;
using System.Threading.Tasks;

namespace SeldaFen.Environments.Clients.Licenses
{
    public class LicenseClient : ILicenseClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public LicenseClient(IMicroServiceClient microServiceClient, IEnvironmentsClientSettings settings)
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
        /// There are no arguments to check, so the request is sent straight away.
        /// </summary>
        public async Task<License> GetLicense()
        {
            return await _microServiceClient.Get<License>(_baseUrl.Append(GetUrl()));
        }

        public async Task UpdateLicense(LicenseUpdate licenseUpdate)
        {
            // A null update is refused here, before any request is made.
            if (licenseUpdate == null)
            {
                throw new ArgumentNullException(nameof(licenseUpdate));
            }

            await _microServiceClient.Update(_baseUrl.Append(GetUrl()), licenseUpdate);
        }

        /// <summary>
        /// Static and constant, because the license is addressed without any id.
        /// </summary>
        private static string GetUrl()
        {
            return "/api/license";
        }
    }
}
