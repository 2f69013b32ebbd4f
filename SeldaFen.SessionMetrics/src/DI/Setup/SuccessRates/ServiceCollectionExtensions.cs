/*
 * Registers the latency and login time success rate clients as singletons under their interfaces.
 * It is public, so code outside this assembly can call it directly.
 */
using SeldaFen.SessionMetrics.Clients.SuccessRates;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionMetrics.DI.Setup.SuccessRates
{
	public static class ServiceCollectionExtensions
	{
		public static IServiceCollection AddSessionMetricsClientSuccessRateDependencies(this IServiceCollection services)
		{
			if (services == null)
			{
				throw new ArgumentNullException(nameof(services));
			}

			services.AddSingleton<ILatencySuccessRateClient, LatencySuccessRateClient>();
			services.AddSingleton<ILoginTimeSuccessRateClient, LoginTimeSuccessRateClient>();

			return services;
		}
	}
}
