/*
 * Reads and creates test email responses through an injected microservice client. Creation and
 * listing share the responses collection path. A single response is fetched by its request id
 * under the requests path, which GetByIdUrl builds and which is appended to the Host captured at
 * construction. One instance serves both the full and the read-only interface.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Email.Test;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.Email.Test
{
    public sealed class TestEmailResponseClient : ITestEmailResponseClient, ITestEmailResponseReadOnlyClient
    {
        private const string CollectionUrl = "api/email/test/responses";

        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public TestEmailResponseClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException("settings"); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException("microServiceClient");
            _baseUrl = settings.Host;
        }

        public async Task<TestEmailResponse> GetResponseById(Guid requestId)
        {
            // An empty Guid names no request, so it is rejected before any URL is built. Because
            // the method is async, the exception surfaces through the returned task.
            if (requestId == Guid.Empty) { throw new ArgumentException("requestId"); }

            var url = GetByIdUrl(requestId);
            return await _microServiceClient.Get<TestEmailResponse>(_baseUrl.Append(url));
        }

        public async Task<TestEmailResponse[]> GetAllResponses()
        {
            return await _microServiceClient.Get<TestEmailResponse[]>(_baseUrl.Append(CollectionUrl));
        }

        public async Task<IHttpCreationResponse> CreateTestEmailResponse(NewTestEmailResponse newTestEmailResponse)
        {
            if (newTestEmailResponse == null) { throw new ArgumentNullException("newTestEmailResponse"); }

            return await _microServiceClient.Create(_baseUrl.Append(CollectionUrl), newTestEmailResponse);
        }

        /// <summary>
        /// string.Format writes the Guid in its default form, 32 hex digits in hyphenated groups,
        /// between requests/ and /response. The path is therefore relative to the Host, not to
        /// CollectionUrl.
        /// </summary>
        private static string GetByIdUrl(Guid requestId)
        {
            return string.Format("api/email/test/requests/{0}/response", requestId);
        }
    }
}
