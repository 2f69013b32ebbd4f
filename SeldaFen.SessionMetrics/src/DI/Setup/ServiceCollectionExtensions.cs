/*
 * Public entry point that wires the session metrics clients into a service collection. It calls
 * the setup method of each area in turn, then registers the settings singleton that the clients
 * take in their constructors. The container resolves services only when they are asked for, so the
 * order of these registrations does not matter to it.
 */
using SeldaFen.SessionMetrics.Clients;
using SeldaFen.SessionMetrics.DI.Setup.Environments;
using SeldaFen.SessionMetrics.DI.Setup.Latencies;
using SeldaFen.SessionMetrics.DI.Setup.Launchers;
using SeldaFen.SessionMetrics.DI.Setup.LoginSteps;
using SeldaFen.SessionMetrics.DI.Setup.LoginTimes;
using SeldaFen.SessionMetrics.DI.Setup.Sessions;
using SeldaFen.SessionMetrics.DI.Setup.SuccessRates;
using SeldaFen.SessionMetrics.DI.Setup.TestRuns;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionMetrics.DI.Setup
{
	public static class ServiceCollectionExtensions
	{
		public static IServiceCollection AddSessionMetricsClientDependencies(this IServiceCollection services)
		{
			if (services == null)
			{
				throw new ArgumentNullException(nameof(services));
			}

			services.AddSessionMetricsClientSessionsDependencies();
			services.AddSessionMetricsClientLatenciesDependencies();
			services.AddSessionMetricsClientEnvironmentsDependencies();
			services.AddSessionMetricsClientLaunchersDependencies();
			services.AddSessionMetricsClientLoginStepDependencies();
			services.AddSessionMetricsClientLoginTimeDependencies();
			services.AddSessionMetricsClientTestRunsDependencies();
			services.AddSessionMetricsClientSuccessRateDependencies();
			// Resolving SessionMetricsClientSettings needs an IConfiguration registered in the
			// same container.
			services.AddSingleton<ISessionMetricsClientSettings, SessionMetricsClientSettings>();
			return services;
		}
	}
}
