/*
 * Registers the environments client as one singleton for its interface, throws on a null
 * collection and returns the same collection for chaining.
 */
using SeldaFen.SessionMetrics.Clients.Environments;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionMetrics.DI.Setup.Environments
{
	internal static class ServiceCollectionExtensions
	{
		internal static IServiceCollection AddSessionMetricsClientEnvironmentsDependencies(this IServiceCollection services)
		{
			if (services == null)
			{
				throw new ArgumentNullException(nameof(services));
			}

			services.AddSingleton<IEnvironmentsClient, EnvironmentsClient>();
			return services;
		}
	}
}
