/*
 * Submits a new test email request through an injected microservice client and returns the typed
 * creation response carrying a NewTestEmailRequestResponse.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Email.Test;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.Email.Test
{
    public sealed class TestEmailRequestClient : ITestEmailRequestClient
    {
        private const string Url = "api/email/test/requests";

        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public TestEmailRequestClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException("settings"); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException("microServiceClient");
            _baseUrl = settings.Host;
        }

        public async Task<IHttpCreationResponse<NewTestEmailRequestResponse>> CreateTestEmailRequest(NewTestEmailRequest newTestEmailRequest)
        {
            // A null request is rejected before any address is built. Because the method is async,
            // the exception arrives through the returned task.
            if (newTestEmailRequest == null) { throw new ArgumentNullException("newTestEmailRequest"); }

            // The two type arguments name the request type that is sent and the resource type read
            // back into the returned response.
            return await _microServiceClient.Create<NewTestEmailRequest, NewTestEmailRequestResponse>(_baseUrl.Append(Url), newTestEmailRequest);
        }
    }
}
