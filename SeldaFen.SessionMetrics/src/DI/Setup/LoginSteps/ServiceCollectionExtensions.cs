/*
 * Registers the login steps client as one singleton for its interface, throws on a null collection
 * and returns the same collection for chaining.
 */
using SeldaFen.SessionMetrics.Clients.LoginSteps;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SeldaFen.SessionMetrics.DI.Setup.LoginSteps
{
	internal static class ServiceCollectionExtensions
	{
		internal static IServiceCollection AddSessionMetricsClientLoginStepDependencies(this IServiceCollection services)
		{
			if (services == null)
			{
				throw new ArgumentNullException(nameof(services));
			}

			services.AddSingleton<ILoginStepsClient, LoginStepsClient>();

			return services;
		}
	}
}
