/*
 * Reports a login failure by posting the given NewLoginFailure to /api/failures/login under the
 * host read from the client settings. It returns the creation response holding the
 * NewFunctionalEventResponse that the service sends back.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using SeldaFen.FunctionalEvents.Failures;
using SeldaFen.FunctionalEvents.FunctionalEvents;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.FunctionalEvents.Clients.Failures
{
    public sealed class LoginFailuresClient : ILoginFailuresClient
    {
        private const string Url = "/api/failures/login";
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public LoginFailuresClient(IMicroServiceClient microServiceClient, IFunctionalEventsClientSettings settings)
        {
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));

            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            _baseUrl = settings.Host;
        }

        public Task<IHttpCreationResponse<NewFunctionalEventResponse>> CreateLoginFailure(NewLoginFailure newLoginFailure)
        {
            // A null failure throws from the call itself, before any task exists, because the
            // method returns the client's task without awaiting it.
            if (newLoginFailure == null)
            {
                throw new ArgumentNullException(nameof(newLoginFailure));
            }

            return _microServiceClient.Create<NewLoginFailure, NewFunctionalEventResponse>(_baseUrl.Append(Url), newLoginFailure);
        }
    }
}
