/*
 * Requests the login time success rate of one environment from the session metrics service,
 * sending the caller's limit as a query value and reading back a SuccessRate. The overloads share
 * one pattern: an empty environment id or a negative limit throws before any request is made. The
 * shortest overload calls the bare path, the next adds the time range as a path segment, and the
 * last also puts a to timestamp into the query. Every call awaits with ConfigureAwait(false), so
 * no captured context is needed to finish.
 */
using SeldaFen.SessionMetrics.SuccessRates;
using MideZa.Core.Constants.Time;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionMetrics.Clients.SuccessRates
{
	public class LoginTimeSuccessRateClient : ILoginTimeSuccessRateClient
	{
		private readonly IMicroServiceClient _microServiceClient;
		private readonly Uri _baseUrl;

		public LoginTimeSuccessRateClient(IMicroServiceClient microServiceClient, ISessionMetricsClientSettings settings)
		{
			if (microServiceClient == null)
			{
				throw new ArgumentNullException(nameof(microServiceClient));
			}

			if (settings == null)
			{
				throw new ArgumentNullException(nameof(settings));
			}

			_microServiceClient = microServiceClient;
			_baseUrl = settings.Host;
		}

		public async Task<SuccessRate> GetLoginTimePerformanceSuccessRate(Guid environmentId, double limit)
		{
			if (environmentId == Guid.Empty)
			{
				throw new ArgumentException("Value cannot be empty.", nameof(environmentId));
			}

			// Zero is accepted as a limit, and NaN also gets through, since NaN < 0 is false.
			if ((limit < 0) == true)
			{
				throw new ArgumentOutOfRangeException(nameof(limit), "cannot be negative");
			}

			Uri url = _baseUrl.Append(GetUrl(environmentId));

			var query = new System.Collections.Generic.Dictionary<string, object>
			{
				["limit"] = limit
			};

			return await _microServiceClient.Get<SuccessRate>(url, query).
				ConfigureAwait(continueOnCapturedContext: false);
		}
		public async Task<SuccessRate> GetLoginTimePerformanceSuccessRate(
			Guid environmentId, double limit, TimeRanges timeRange)
		{
			if (environmentId == Guid.Empty)
			{
				throw new ArgumentException("Value cannot be empty.", nameof(environmentId));
			}

			if ((limit < 0) == true)
			{
				throw new ArgumentOutOfRangeException(nameof(limit), "cannot be negative");
			}

			// The time range goes into the path under its enum member name, as interpolation
			// formats enums.
			Uri url = _baseUrl.Append($"{GetUrl(environmentId)}/{timeRange}");

			var query = new System.Collections.Generic.Dictionary<string, object>
			{
				["limit"] = limit
			};

			return await _microServiceClient.Get<SuccessRate>(url, query).
				ConfigureAwait(continueOnCapturedContext: false);
		}
		public async Task<SuccessRate> GetLoginTimePerformanceSuccessRate(
			Guid environmentId, double limit, TimeRanges timeRange, DateTime to)
		{
			if (environmentId == Guid.Empty)
			{
				throw new ArgumentException("Value cannot be empty.", nameof(environmentId));
			}

			if ((limit < 0) == true)
			{
				throw new ArgumentOutOfRangeException(nameof(limit), "cannot be negative");
			}

			Uri url = _baseUrl.Append($"{GetUrl(environmentId)}/{timeRange}");

			// to joins limit in the query, while the time range stays in the path.
			var query = new System.Collections.Generic.Dictionary<string, object>
			{
				["limit"] = limit,
				["to"] = to
			};

			return await _microServiceClient.Get<SuccessRate>(url, query).
				ConfigureAwait(continueOnCapturedContext: false);
		}

		/// <summary>
		/// Every overload starts from this path, so editing it changes all of this client's
		/// requests together.
		/// </summary>
		private static string GetUrl(Guid environmentId)
		{
			return $"api/sessionMetrics/environments/{environmentId}/loginTimes/successRate";
		}
	}
}
