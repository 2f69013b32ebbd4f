/*
 * Registers one given ScriptSettings instance as a singleton, so every consumer, including the
 * bootstrapper, receives the same object.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using ScriptRunner.Runner.Settings;

namespace SeldaFen.ScriptRunner.Configuration
{
	public static class ServiceCollectionExtensions
	{
		public static IServiceCollection AddConfigurationDependencies(this IServiceCollection services, ScriptSettings configuration)
		{
			return services.AddSingleton(configuration);
		}
	}
}
