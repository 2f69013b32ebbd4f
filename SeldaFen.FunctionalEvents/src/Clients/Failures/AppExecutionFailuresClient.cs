/*
 * Reports an application execution failure by posting the given NewAppExecutionFailure to
 * /api/failures/appExecution under the host read from the client settings. The microservice client
 * sends the body and reads back a NewFunctionalEventResponse, wrapped in the creation response it
 * returns to the caller.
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
    public sealed class AppExecutionFailuresClient : IAppExecutionFailuresClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;
        private const string Url = "/api/failures/appExecution";


        public AppExecutionFailuresClient(IMicroServiceClient microServiceClient, IFunctionalEventsClientSettings settings)
        {
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));

            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }

            _baseUrl = settings.Host;
        }

        public Task<IHttpCreationResponse<NewFunctionalEventResponse>> CreateAppExecutionFailure(
            NewAppExecutionFailure newAppExecutionFailure)
        {
            if (newAppExecutionFailure == null)
            {
                throw new ArgumentNullException(nameof(newAppExecutionFailure));
            }

            // The host is joined with the constant path on each call; a null body is rejected
            // first and synchronously, so no request is sent.
            return _microServiceClient.Create<NewAppExecutionFailure, NewFunctionalEventResponse>(
                _baseUrl.Append(Url), newAppExecutionFailure);
        }
    }
}
