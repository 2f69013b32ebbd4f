/*
 * Registers SessionPropertiesClient under its read-only interface and under its full interface.
 */
using SeldaFen.SessionMetrics.Clients.Sessions.Properties;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionMetrics.DI.Setup.Sessions.Properties
{
	internal static class ServiceCollectionExtensions
	{
		internal static IServiceCollection AddSessionMetricsClientSessionPropertiesDependencies(this IServiceCollection services)
		{
			if (services == null)
			{
				throw new ArgumentNullException(nameof(services));
			}

			services.AddSingleton<ISessionPropertiesReadOnlyClient, SessionPropertiesClient>();
			// Two separate singleton registrations, so each interface resolves to its own
			// SessionPropertiesClient instance rather than one shared object.
			services.AddSingleton<ISessionPropertiesClient, SessionPropertiesClient>();
			return services;
		}
	}
}
