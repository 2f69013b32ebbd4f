/*
 * Builds settings from command-line arguments, creates a dependency-injection provider with them
 * and runs the resolved bootstrapper. Any exception goes to HandleBootstrapError, which behaves
 * differently depending on whether the provider was built yet.
 */
using System;
using SeldaFen.ScriptRunner.Bootstrapping;
using SeldaFen.ScriptRunner.Configuration;
using SeldaFen.ScriptRunner.DI;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using ScriptRunner.Runner.Logging;
using ScriptRunner.Runner.Services;
using ScriptRunner.Runner.Settings;

namespace SeldaFen.ScriptRunner.Runner
{
	public class Runner
	{
		/// <summary>
		/// This stays null until the settings have been parsed, so configuration failures such as a
		/// missing script reach the fallback branch.
		/// </summary>
		IServiceProvider _serviceCollection;

		public void RunApplication(string[] args)
		{
			try
			{
				CreateBootstrapper(args).Bootstrap();
			}
			catch (Exception exception)
			{
				HandleBootstrapError(exception);
			}
		}

		ScriptRunnerBootstrapper CreateBootstrapper(string[] args)
		{
			var configurationRoot = ReadConfiguration(args);
			var configuration = GetEngineConfiguration(configurationRoot);
			_serviceCollection = CreateServiceProvider(configuration);
			return _serviceCollection.GetService<ScriptRunnerBootstrapper>();
		}

		/// <summary>
		/// This is virtual, so a subclass can supply ScriptSettings differently.
		/// </summary>
		protected virtual ScriptSettings GetEngineConfiguration(IConfigurationRoot configuration)
		{
			return configuration.GetScriptSettings();
		}

		IServiceProvider CreateServiceProvider(ScriptSettings configuration)
		{
			IServiceCollection collection = new ServiceCollection()
										   .AddAllDependencies()
										   .AddConfigurationDependencies(configuration);
			return collection.BuildServiceProvider();
		}

		void HandleBootstrapError(Exception exception)
		{
			// Without a provider, a standalone Logger reports the message and the process exits
			// with -1.
			if (_serviceCollection == null)
			{
				new Logger().LogError(exception.Message);
				Environment.Exit(-1);
				return;
			}
			var logger = _serviceCollection.GetService<global::ScriptRunner.Logging.Interfaces.ILogger>();
			// With a provider, the error is reported to the results service and logged, and the
			// method returns without exiting.
			_serviceCollection.GetService<IResultsReportingService>().ReportExecutionError(exception.Message);
			logger.LogError(exception.Message);
		}

		static IConfigurationRoot ReadConfiguration(string[] args)
		{
			return new ConfigurationBuilder()
				   .AddCommandLine(args)
				   .Build();
		}
	}
}
