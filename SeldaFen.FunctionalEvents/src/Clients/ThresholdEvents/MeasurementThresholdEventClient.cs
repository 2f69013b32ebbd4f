/*
 * Creates measurement threshold events on the functional events service. The constructor stores
 * the microservice client and the host from the settings, throwing ArgumentNullException if either
 * is null. CreateMeasurementThresholdEvent throws on a null event, appends the measurements route
 * to the stored host and forwards the event to Create. The result is the new event's response,
 * wrapped in the task that Create returns, and this method does not await it.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.FunctionalEvents.FunctionalEvents;
using SeldaFen.FunctionalEvents.ThresholdEvents;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.FunctionalEvents.Clients.ThresholdEvents
{
    public sealed class MeasurementThresholdEventClient : IMeasurementThresholdEventClient
    {
        /// <summary>
        /// The segment is plural, unlike the latency and login time routes.
        /// </summary>
        private const string Url = "/api/thresholdEvents/measurements";

        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public MeasurementThresholdEventClient(IMicroServiceClient microServiceClient, IFunctionalEventsClientSettings settings)
        {
            if (microServiceClient == null)
                throw new ArgumentNullException(nameof(microServiceClient));

            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public Task<IHttpCreationResponse<NewFunctionalEventResponse>> CreateMeasurementThresholdEvent(NewMeasurementThresholdEvent newMeasurementThresholdEvent)
        {
            if (newMeasurementThresholdEvent == null)
                throw new ArgumentNullException(nameof(newMeasurementThresholdEvent));

            // A new Uri is built on every call from the host captured at construction and this
            // constant.
            var measurementThresholdEventUri = _baseUrl.Append(Url);

            return _microServiceClient.Create<NewMeasurementThresholdEvent, NewFunctionalEventResponse>(measurementThresholdEventUri, newMeasurementThresholdEvent);
        }
    }
}
