/*
 * Sends a delete request for one test run to the session metrics service, using the Host read from
 * settings in the constructor.
 */
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionMetrics.Clients.TestRuns
{
	public class SessionMetricsByTestRunClient : ISessionMetricsByTestRunClient
	{
		private readonly IMicroServiceClient _microServiceClient;
		private readonly Uri _baseUrl;

		public SessionMetricsByTestRunClient(IMicroServiceClient microServiceClient, ISessionMetricsClientSettings settings)
		{
			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}

			_microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
			_baseUrl = settings.Host;
		}
		

		/// <summary>
		/// The test run id is not checked, so Guid.Empty is sent as it is.
		/// </summary>
		public async Task DeleteTestRun(Guid testRunId)
		{
			var relativeUrl = $"/api/testRuns/{testRunId}";
			await _microServiceClient.Delete(_baseUrl.Append(relativeUrl));
		}
		
	}
}
