/*
 * Registers the test run client as one singleton under its interface. It is public, so it can also
 * be called from outside this assembly.
 */
using SeldaFen.SessionMetrics.Clients.TestRuns;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionMetrics.DI.Setup.TestRuns
{
	public static class ServiceCollectionExtensions
	{
		public static IServiceCollection AddSessionMetricsClientTestRunsDependencies(this IServiceCollection services)
		{
			if (services == null)
			{
				throw new ArgumentNullException(nameof(services));
			}

			services.AddSingleton<ISessionMetricsByTestRunClient, SessionMetricsByTestRunClient>();
			
			return services;
		}
	}
}
