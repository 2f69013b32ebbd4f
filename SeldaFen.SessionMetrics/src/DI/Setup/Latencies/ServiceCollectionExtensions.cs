/*
 * Registers the latency client as one singleton for its interface, throws on a null collection and
 * returns the same collection for chaining.
 */
using System;
using SeldaFen.SessionMetrics.Clients.Latencies;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.SessionMetrics.DI.Setup.Latencies
{
	internal static class ServiceCollectionExtensions
	{
		internal static IServiceCollection AddSessionMetricsClientLatenciesDependencies(this IServiceCollection services)
		{
			if (services == null)
			{
				throw new ArgumentNullException(nameof(services));
			}

			services.AddSingleton<ILatencyClient, LatencyClient>();

			return services;
		}
	}
}
