/*
 * Adds and reads the events of one license through an injected microservice client. Each path puts
 * the license id under the licenses path of the Host captured at construction, and a single event
 * is addressed further by its LicenseEvents value. The methods are not async and return the
 * client's task directly, so their argument checks throw at the call instead of faulting a task.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Licenses.Events;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.Licenses.Events
{
    public sealed class LicenseEventClient : ILicenseEventClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private Uri _baseUrl;

        public LicenseEventClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            if (ReferenceEquals(microServiceClient, null)) { throw new ArgumentNullException("microServiceClient"); }
            if (settings == null) { throw new ArgumentNullException("settings"); }

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public Task<IHttpCreationResponse> AddLicenseEvent(NewLicenseEvent newLicenseEvent, Guid licenseId)
        {
            if (newLicenseEvent == null) { throw new ArgumentNullException("newLicenseEvent"); }
            // Guid.Empty is rejected in every method here because it would produce a path that
            // names no license.
            if (licenseId == Guid.Empty) { throw new ArgumentException("licenseId"); }

            return _microServiceClient.Create(_baseUrl.Append(string.Format("/api/licenses/{0}/events", licenseId)), newLicenseEvent);
        }

        public Task<LicenseEvent[]> GetLicenseEventsByLicense(Guid licenseId)
        {
            if (licenseId == Guid.Empty) { throw new ArgumentException("licenseId"); }

            return _microServiceClient.Get<LicenseEvent[]>(_baseUrl.Append(string.Format("/api/licenses/{0}/events", licenseId)));
        }

        public Task<LicenseEvent> GetLicenseEventById(Guid licenseId, LicenseEvents eventId)
        {
            if (licenseId == Guid.Empty) { throw new ArgumentException("licenseId"); }
            // IsDefined admits only values that match a named member, so the formatted path
            // carries the member's name. A cast integer that matches no member is rejected.
            if (!Enum.IsDefined(typeof(LicenseEvents), eventId)) { throw new ArgumentException("eventId"); }

            return _microServiceClient.Get<LicenseEvent>(_baseUrl.Append(string.Format("/api/licenses/{0}/events/{1}", licenseId, eventId)));
        }
    }
}
