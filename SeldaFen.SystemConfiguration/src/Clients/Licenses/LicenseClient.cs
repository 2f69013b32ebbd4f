/*
 * Lists, fetches and uploads licenses through an injected microservice client, with every address
 * built from the Host captured at construction plus a licenses path. Lists can be filtered by
 * state through query data, and the current license and its validation state have their own
 * subpaths. An upload posts the file bytes and returns the new license id. The non-async reads
 * return the client's tasks directly, so their argument checks throw at the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Licenses;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.Licenses
{
    public sealed class LicenseClient : ILicenseClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private Uri _baseUrl;

        public LicenseClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            if (ReferenceEquals(microServiceClient, null)) { throw new ArgumentNullException("microServiceClient"); }
            if (settings == null) { throw new ArgumentNullException("settings"); }

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public Task<License[]> GetLicenses()
        {
            return _microServiceClient.Get<License[]>(_baseUrl.Append("/api/licenses"));
        }

        public Task<License> GetLicenseById(Guid licenseId)
        {
            if (licenseId == Guid.Empty) { throw new ArgumentException("licenseId"); }

            return _microServiceClient.Get<License>(_baseUrl.Append(string.Format("/api/licenses/{0}", licenseId)));
        }

        public Task<License[]> GetLicenses(LicenseStates[] states)
        {
            if (states == null) { throw new ArgumentNullException("states"); }
            // An empty array is rejected as well as null, so a filtered call always sends at least
            // one state. The parameterless overload lists all licenses.
            if (!states.Any()) { throw new ArgumentException("states"); }

            // The states array goes under the state key. How it is encoded into the query string
            // is left to the microservice client.
            var query = new Dictionary<string, object>
                        {
                            {"state", states}
                        };

            return _microServiceClient.Get<License[]>(_baseUrl.Append("/api/licenses"), query);
        }

        public Task<License> GetCurrentLicense()
        {
            return _microServiceClient.Get<License>(_baseUrl.Append("/api/licenses/current"));
        }

        public Task<LicenseValidationState> GetLicenseValidationState()
        {
            return _microServiceClient.Get<LicenseValidationState>(_baseUrl.Append("/api/licenses/current/validationState"));
        }

        public async Task<Guid> AddLicense(byte[] content, string fileName)
        {
            var response = await _microServiceClient.PostFile<NewLicenseResponse>(
                _baseUrl.Append("/api/licenses"),
                content,
                fileName);

            // Only the id of the created resource is returned; the rest of the creation response
            // is dropped.
            return response.Resource.LicenseId;
        }
    }
}
