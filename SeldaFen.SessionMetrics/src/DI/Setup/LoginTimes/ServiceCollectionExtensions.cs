/*
 * Registers the login times client as one singleton for its interface, throws on a null collection
 * and returns the same collection for chaining.
 */
using SeldaFen.SessionMetrics.Clients.LoginTimes;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionMetrics.DI.Setup.LoginTimes
{
	internal static class ServiceCollectionExtensions
	{
		internal static IServiceCollection AddSessionMetricsClientLoginTimeDependencies(this IServiceCollection services)
		{
			if (services == null)
			{
				throw new ArgumentNullException(nameof(services));
			}

			services.AddSingleton<ILoginTimesClient, LoginTimesClient>();
			
			return services;
		}
	}
}
