/*
 * Posts new login time threshold events to the functional events service through the shared
 * microservice client. Construction checks both dependencies for null and keeps the settings'
 * host. CreateLoginTimeThresholdEvent checks its argument, builds the target Uri from that host
 * plus the fixed route, and returns the pending Create task directly. It does not await the task,
 * so any request error surfaces to the caller.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.FunctionalEvents.FunctionalEvents;
using SeldaFen.FunctionalEvents.ThresholdEvents;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.FunctionalEvents.Clients.ThresholdEvents
{
    public sealed class LoginTimeThresholdEventClient : ILoginTimeThresholdEventClient
    {
        /// <summary>
        /// Fixed path for login time threshold events, appended to the host on each call.
        /// </summary>
        private const string Url = "/api/thresholdEvents/loginTime";

        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public LoginTimeThresholdEventClient(IMicroServiceClient microServiceClient, IFunctionalEventsClientSettings settings)
        {
            if (microServiceClient == null)
                throw new ArgumentNullException(nameof(microServiceClient));

            if (settings == null)
                throw new ArgumentNullException(nameof(settings));

            // The host is captured once, so later changes to the settings' Host do not reach an
            // existing instance.
            _baseUrl = settings.Host;
            _microServiceClient = microServiceClient;
        }

        public Task<IHttpCreationResponse<NewFunctionalEventResponse>> CreateLoginTimeThresholdEvent(NewLoginTimeThresholdEvent newLoginTimeThresholdEvent)
        {
            if (newLoginTimeThresholdEvent == null)
                throw new ArgumentNullException(nameof(newLoginTimeThresholdEvent));

            var loginTimeThresholdEventUri = _baseUrl.Append(Url);

            return _microServiceClient.Create<NewLoginTimeThresholdEvent, NewFunctionalEventResponse>(loginTimeThresholdEventUri, newLoginTimeThresholdEvent);
        }
    }
}
