/*
 * Sends new latency threshold events to the functional events service. The constructor rejects
 * null dependencies and takes the host from the shared settings once. Each
 * CreateLatencyThresholdEvent call rejects a null event, joins the fixed route onto that host and
 * passes the event to the microservice client's Create. It returns that task unchanged, so the
 * caller awaits the request and sees its failures.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.FunctionalEvents.FunctionalEvents;
using SeldaFen.FunctionalEvents.ThresholdEvents;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.FunctionalEvents.Clients.ThresholdEvents
{
    public sealed class LatencyThresholdEventClient : ILatencyThresholdEventClient
    {
        /// <summary>
        /// Route relative to the configured host; it is joined to the host on every request.
        /// </summary>
        private const string Url = "/api/thresholdEvents/latency";

        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public LatencyThresholdEventClient(IMicroServiceClient microServiceClient, IFunctionalEventsClientSettings settings)
        {
            if (microServiceClient == null)
                throw new ArgumentNullException(nameof(microServiceClient));

            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            // Host is read only here, so if the settings later return a different Uri, this client
            // keeps the one it took.
            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public Task<IHttpCreationResponse<NewFunctionalEventResponse>> CreateLatencyThresholdEvent(NewLatencyThresholdEvent newLatencyThresholdEvent)
        {
            if (newLatencyThresholdEvent == null)
                throw new ArgumentNullException(nameof(newLatencyThresholdEvent));

            var latencyThresholdEventUri = _baseUrl.Append(Url);
            return _microServiceClient.Create<NewLatencyThresholdEvent, NewFunctionalEventResponse>(latencyThresholdEventUri, newLatencyThresholdEvent);
        }
    }
}
