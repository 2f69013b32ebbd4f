/*
 * Registers the launchers client as one singleton for its interface, throws on a null collection
 * and returns the same collection for chaining.
 */
using SeldaFen.SessionMetrics.Clients.Launchers;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionMetrics.DI.Setup.Launchers
{
	internal static class ServiceCollectionExtensions
	{
		internal static IServiceCollection AddSessionMetricsClientLaunchersDependencies(this IServiceCollection services)
		{
			if (services == null)
			{
				throw new ArgumentNullException(nameof(services));
			}

			services.AddSingleton<ILaunchersClient, LaunchersClient>();
			return services;
		}
	}
}
