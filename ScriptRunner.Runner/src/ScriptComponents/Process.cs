using System;
using ScriptRunner.Logging.Interfaces;
using ScriptRunner.OS.Win32.Extensions;
using ScriptRunner.OS.Win32.Process;
using ScriptRunner.Runner.Factories;
using SeldaFen.Engine.ScriptBase.Components;

namespace ScriptRunner.Runner.ScriptComponents
{
    /// <summary>
    /// Script-facing wrapper around a started process.
    /// </summary>
    public class Process : IProcess
    {
        private readonly IComponentFactory _componentFactory;
        private readonly ILogger _logger;
        private readonly IProcessWrapper _process;

        public Process(IProcessWrapper process, IComponentFactory componentFactory, ILogger logger)
        {
            if (process == null)
                throw new ArgumentNullException(nameof(process));

            if (componentFactory == null)
                throw new ArgumentNullException(nameof(componentFactory));

            if (logger == null)
                throw new ArgumentNullException(nameof(logger));

            _process = process;
            _componentFactory = componentFactory;
            _logger = logger;
        }

        public bool ProcessHasExited => _process.ProcessHasExited;

        public int ProcessExitCode => _process.ProcessExitCode;

        /// <summary>
        /// Tries a polite stop, waits up to the timeout, then forces the stop if the process is
        /// still running.
        /// </summary>
        public void Stop(int timeout)
        {
            _logger.Log($"Process.Stop(timeout = {timeout})");
            _process.TryStopProcess();
            new Func<bool>(() => _process.ProcessHasExited).WaitUntilTrue(timeout, _logger.LogHeartbeat);
            if (!ProcessHasExited)
                _process.ForceStopProcess();
        }

        public IWindow GetMainWindow()
        {
            _logger.Log("Process GetMainWindow()");
            return _componentFactory.CreateWindow(_process.MainWindowHandle);
        }

        public override string ToString()
        {
            return _process?.ProcessName ?? "";
        }
    }
}
