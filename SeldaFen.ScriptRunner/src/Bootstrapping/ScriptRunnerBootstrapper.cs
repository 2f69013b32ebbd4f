/*
 * Compiles a C# script file, loads it as an assembly and runs it through the execution service,
 * then logs timing results or reports the compile errors. The script guard starts just before the
 * run and stops at the end of Bootstrap. Every logger message raised after the run starts counts
 * as a guard heartbeat. Bootstrap ends the process with exit code 0 on both the success path and
 * the compile-error path.
 */
using System;
using System.Linq;
using System.Reflection;
using SeldaFen.Engine.ScriptBase;
using SeldaFen.ScriptCompiler.Compiler;
using ScriptRunner.Runner.Logging;
using ScriptRunner.Runner.ScriptGuard;
using ScriptRunner.Runner.ScriptRunning;
using ScriptRunner.Runner.Services;
using ScriptRunner.Runner.Settings;
using ScriptRunner.Runner.Timers;
using File = System.IO.File;
using ILogger = ScriptRunner.Logging.Interfaces.ILogger;
using LogLevels = ScriptRunner.Logging.Interfaces.LogLevels;

namespace SeldaFen.ScriptRunner.Bootstrapping
{
	public class ScriptRunnerBootstrapper
	{
		readonly IAppScriptExecutionService _appExecutionService;
		readonly ILogger _logger;
		readonly IScriptCompiler<ScriptBase> _scriptCompiler;
		readonly IResultsReportingService _resultsReportingService;
		readonly ScriptSettings _settings;
		readonly IScriptGuard _scriptGuard;
		readonly ITimerRegistry _timerRegistry;

		public ScriptRunnerBootstrapper(
			IAppScriptExecutionService appExecutionService,
			IScriptCompiler<ScriptBase> scriptCompiler,
			IResultsReportingService resultsReportingService,
			ScriptSettings settings,
			IScriptGuard scriptGuard,
			ITimerRegistry timerRegistry,
			ILogger logger
		)
		{
			// Each service is required, while settings is stored without a check.
			if (appExecutionService == null)
				throw new ArgumentNullException(nameof(appExecutionService));
			if (scriptCompiler == null)
				throw new ArgumentNullException(nameof(scriptCompiler));
			if (resultsReportingService == null)
				throw new ArgumentNullException(nameof(resultsReportingService));
			if (scriptGuard == null)
				throw new ArgumentNullException(nameof(scriptGuard));
			if (timerRegistry == null)
				throw new ArgumentNullException(nameof(timerRegistry));
			if (logger == null)
				throw new ArgumentNullException(nameof(logger));

			_appExecutionService = appExecutionService;
			_scriptCompiler = scriptCompiler;
			_resultsReportingService = resultsReportingService;
			_settings = settings;
			_scriptGuard = scriptGuard;
			_timerRegistry = timerRegistry;
			_logger = logger;
		}

		public void Bootstrap()
		{
			_logger.Log("Command        : " + _settings.CommandLine);
			_logger.Log("Working folder : " + _settings.WorkingFolder);
			_logger.Log("Script source  : " + _settings.ScriptAssemblyFile);

			_logger.Log("Compiling script", LogLevels.Verbose);
			// The file is read as source text. Compilation returns an error list and the assembly
			// bytes together, and the bytes are used only when the list is empty.
			var scriptContent = File.ReadAllText(_settings.ScriptAssemblyFile);
			var (scriptErrors, scriptAssemblyBytes) = _scriptCompiler.GenerateAssemblyBytes(scriptContent);

			if (scriptErrors.Count == 0)
			{
				_logger.Log("Instantiating script", LogLevels.Verbose);
				var assembly = _scriptCompiler.GenerateAssembly(scriptAssemblyBytes);
				// Timing results are logged only when the execution service reports success.
				if (RunScript(assembly))
					LogResults();
			}
			else
				WriteErrorResults(scriptErrors);

			_scriptGuard.StopScriptGuard();
			// Exit(0) ends the process here, so the caller's code after Bootstrap never runs on
			// this path.
			Environment.Exit(0);
		}

		void LogResults()
		{
			_logger.Log("Execution results", LogLevels.Verbose);
			// Each line holds the start time in sortable "s" format, the name and the elapsed
			// milliseconds, separated by tabs.
			var timeResults = _timerRegistry.GetTimerResults()
											.Select(t => $"{t.StartTime:s}\t{t.Name}\t{t.ElapsedMilliseconds}");
			_logger.Log("Results (in milliseconds):", LogLevels.Verbose);
			foreach (var timeResult in timeResults)
				_logger.Log(timeResult, LogLevels.Verbose);
		}

		void WriteErrorResults(System.Collections.Generic.ICollection<string> errors)
		{
			// One report carries all errors joined by commas, so errors "A" and "B" become "A, B".
			// Each error is also logged on its own.
			_resultsReportingService.ReportExecutionError(string.Join(", ", errors));
			foreach (var scriptError in errors)
				_logger.LogError(scriptError);
		}

		bool RunScript(Assembly assembly)
		{
			_logger.Log("Script compiled successfully, creating instance.", LogLevels.Verbose);
			var script = _scriptCompiler.InstantiateScriptBase(assembly);
			// The guard starts before the handler is attached and before the run. From then on,
			// each log message calls ScriptHeartbeatReceived.
			_scriptGuard.StartScriptGuard();
			_logger.OnLogMessage += _logger_OnLogMessage;

			_logger.Log("Script was created, running.", LogLevels.Verbose);
			return _appExecutionService.RunScript(_settings, script);
		}

		void _logger_OnLogMessage(object sender, EventArgs _)
		{
			_scriptGuard.ScriptHeartbeatReceived();
		}
	}
}
