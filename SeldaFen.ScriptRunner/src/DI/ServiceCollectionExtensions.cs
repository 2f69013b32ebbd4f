/*
 * Registers the bootstrapper and the Roslyn-based script compiler as singletons, then chains
 * AddDomainDependencies. The bootstrapper's remaining constructor dependencies must resolve from
 * the resulting provider, along with the settings added separately.
 */
using SeldaFen.Engine.ScriptBase;
using SeldaFen.ScriptRunner.Bootstrapping;
using SeldaFen.ScriptRunner.Compiler;
using SeldaFen.ScriptRunner.Configuration;
using SeldaFen.ScriptCompiler.Compiler;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using ScriptRunner.Runner.DI;
using ScriptRunner.Runner.Settings;

namespace SeldaFen.ScriptRunner.DI
{
	public static class ServiceCollectionExtensions
	{
		public static IServiceCollection AddAllDependencies(this IServiceCollection services)
		{
			return services.AddSingleton<ScriptRunnerBootstrapper>()
						   .AddSingleton<IScriptCompiler<ScriptBase>, Compiler.ScriptCompiler>()
						   .AddDomainDependencies(); 
		}
	}
}
