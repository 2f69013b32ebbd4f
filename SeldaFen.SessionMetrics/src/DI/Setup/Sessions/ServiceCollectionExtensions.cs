/*
 * Registers SessionsClient for both of its interfaces, then calls the session properties setup, so
 * one call here covers both clients.
 */
using SeldaFen.SessionMetrics.Clients.Sessions;
using SeldaFen.SessionMetrics.DI.Setup.Sessions.Properties;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionMetrics.DI.Setup.Sessions
{
	internal static class ServiceCollectionExtensions
	{
		internal static IServiceCollection AddSessionMetricsClientSessionsDependencies(this IServiceCollection services)
		{
			if (services == null)
			{
				throw new ArgumentNullException(nameof(services));
			}

			services.AddSingleton<ISessionsReadOnlyClient, SessionsClient>();
			// As with the properties client, each interface gets its own singleton instance.
			services.AddSingleton<ISessionsClient, SessionsClient>();

			services.AddSessionMetricsClientSessionPropertiesDependencies();
			return services;
		}
	}
}
