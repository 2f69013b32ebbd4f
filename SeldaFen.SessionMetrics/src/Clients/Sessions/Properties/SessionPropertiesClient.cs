/*
 * Reads and adds the properties of one session through the shared microservice client. Both
 * methods reject an empty session id before any request, build the same collection path with
 * GetCollectionUrl and append it to the Host taken from settings once, in the constructor.
 */
using SeldaFen.SessionMetrics.Sessions;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionMetrics.Clients.Sessions.Properties
{
	public sealed class SessionPropertiesClient : ISessionPropertiesClient, ISessionPropertiesReadOnlyClient
	{
		private readonly IMicroServiceClient _microServiceClient;
		private readonly Uri _baseUrl;

		public SessionPropertiesClient(IMicroServiceClient microServiceClient, ISessionMetricsClientSettings settings)
		{
			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}

			_microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
			_baseUrl = settings.Host;
		}

		public async Task<SessionProperty[]> GetPropertiesBySession(Guid sessionId)
		{
			if(sessionId == Guid.Empty)
			{
				throw new ArgumentException(nameof(sessionId));
			}

			var relativeUrl = GetCollectionUrl(sessionId);

			// No query values are passed, so the path alone selects the session.
			return await _microServiceClient.Get<SessionProperty[]>(_baseUrl.Append(relativeUrl), null);
		}

		public async Task<IHttpCreationResponse> AddPropertiesBySession(Guid sessionId, SessionProperty[] properties)
		{
			if(sessionId == Guid.Empty)
			{
				throw new ArgumentException(nameof(sessionId));
			}

			// Only null is rejected; an empty array passes and is sent as it is.
			if(properties == null)
			{
				throw new ArgumentNullException(nameof(properties));
			}

			string relativeUrl = GetCollectionUrl(sessionId);

			return await _microServiceClient.Create(_baseUrl.Append(relativeUrl), properties);
		}

		/// <summary>
		/// The read and the create call both target this path, so changing it moves both requests
		/// at once.
		/// </summary>
		private static string GetCollectionUrl(Guid sessionId)
		{
			return $"api/sessions/{sessionId}/properties";
		}
	}
}
