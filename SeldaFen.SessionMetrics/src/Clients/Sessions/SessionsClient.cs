/*
 * Fetches a session by id, creates a session under an environment and deletes old sessions, all
 * through the shared microservice client against the Host read from settings at construction. The
 * id arguments are checked for Guid.Empty before any request goes out.
 */
using SeldaFen.SessionMetrics.Sessions;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionMetrics.Clients.Sessions
{
	public sealed class SessionsClient : ISessionsClient, ISessionsReadOnlyClient
	{
		private readonly IMicroServiceClient _microServiceClient;
		private readonly Uri _baseUrl;

		public SessionsClient(IMicroServiceClient microServiceClient, ISessionMetricsClientSettings settings)
		{
			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}

			_microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
			_baseUrl = settings.Host;
		}

		public async Task<Session> GetSessionById(Guid sessionId)
		{
			if(sessionId == Guid.Empty)
			{
				throw new ArgumentException(nameof(sessionId));
			}

			var relativeUrl = $"api/sessions/{sessionId}";
			return await _microServiceClient.Get<Session>(_baseUrl.Append(relativeUrl), null);
		}

		public async Task<IHttpCreationResponse> AddSessionByEnvironment(Guid environmentId, NewSession newSession)
		{
			if(environmentId == Guid.Empty)
			{
				throw new ArgumentException(nameof(environmentId));
			}

			if(newSession == null)
			{
				throw new ArgumentNullException(nameof(newSession));
			}

			// The environment is given only by the path; NewSession itself carries no environment
			// id.
			var relativeUrl = $"api/environments/{environmentId}/sessions";
			
			return await _microServiceClient.Create(_baseUrl.Append(relativeUrl), newSession);
		}

		/// <summary>
		/// maxToDelete is 50000 when the caller leaves it out; neither argument is checked here, so
		/// a zero or negative count goes to the service unchanged.
		/// </summary>
		public async Task DeleteOldSessions(DateTime dateLimit, int maxToDelete = 50000)
		{
			var query = new System.Collections.Generic.Dictionary<string, object>
			{
				["dateLimit"] = dateLimit,
				["maxToDelete"] = maxToDelete
			};

			// Both values are appended to the api/sessions URL; Delete takes only a URL, so
			// nothing travels in a body.
			await _microServiceClient.Delete(_baseUrl.Append("api/sessions").Append(query));
		}
	}
}
