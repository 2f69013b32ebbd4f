/*
 * Deletes an application on the functional events service by sending a delete request to
 * /api/applications/{id}, under the host read once from the client settings, through the shared
 * microservice client.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.FunctionalEvents.Clients.Applications
{
	public sealed class ApplicationsClient : IApplicationsClient
	{
		private readonly IMicroServiceClient _microServiceClient;
		private readonly Uri _baseUrl;

		public ApplicationsClient(IMicroServiceClient microServiceClient, IFunctionalEventsClientSettings settings)
		{
			_microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));

			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}

			_baseUrl = settings.Host;
		}

		public Task DeleteApplication(Guid applicationId)
		{
			// An empty Guid is rejected before any request is built; it throws from the call
			// itself, because the method returns the client's task without awaiting it.
			if (applicationId == Guid.Empty)
			{
				throw new ArgumentException(nameof(applicationId));
			}

			var uri = _baseUrl.Append($"/api/applications/{applicationId}");

			return _microServiceClient.Delete(uri);
		}
	}
}
