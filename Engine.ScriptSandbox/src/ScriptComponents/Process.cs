using Engine.ScriptSandbox.Factories;
using SeldaFen.Engine.ScriptBase.Components;
using Microsoft.Extensions.Logging;
using ScriptRunner.OS.Win32.Extensions;
using ScriptRunner.OS.Win32.Process;
using System;
using System.Diagnostics;

namespace Engine.ScriptSandbox.ScriptComponents
{
    /// <summary>
    /// Represents a created process. By having an instance of this class, you can check whether or not the process has exited, and gain access to the MainWindow of the process
    /// </summary>
    public class Process : IProcess
    {
        private readonly IComponentFactory _componentFactory;
        private readonly ILogger _logger;
        private readonly IProcessWrapper _process;

        /// <param name="componentFactory">An instance of an <see cref="IComponentFactory"/> implementor. Used for creating a <see cref="IWindow"/> instance. </param>
        /// <param name="logger">An <see cref="ILogger"/> instance for logging messages.</param>
        public Process(IProcessWrapper process, IComponentFactory componentFactory, ILogger logger)
        {
            if (process == null)
            {
                throw new ArgumentNullException(nameof(process));
            }
            if (componentFactory == null)
            {
                throw new ArgumentNullException(nameof(componentFactory));
            }
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }
            _process = process;
            _componentFactory = componentFactory;
            _logger = logger;
        }

        /// <summary>
        /// <para>GetHasExited</para>
        /// 
        /// Retrieves boolean indicating whether or not the corresponding applications has ended
        /// </summary>
        public bool ProcessHasExited => _process.ProcessHasExited;

        /// <summary>
        /// <para>GetExitCode</para>
        /// 
        /// Retrieves the exit code of the corresponding application. Will throw an exception unless the process has exited.
        /// </summary>
        public int ProcessExitCode => _process.ProcessExitCode;

        /// <summary>
        /// <para>Process.Stop OPTION_TimeOut</para>
        /// 
        /// Asks the process to end, and kills it when it has not ended within the timeout.
        /// 
        /// <para>OPTION_TimeOut: Optional. Default 5 seconds. The number of seconds to wait before the process is killed.</para>
        /// </summary>
        public void Stop(int timeout)
        {
            _logger.LogInformation($"Process.Stop(timeout={timeout})");
            _process.TryStopProcess();
            new Func<bool>(() => _process.ProcessHasExited).WaitUntilTrue(timeout, _logger.LogHeartbeat);
            if (!_process.ProcessHasExited)
            {
                _process.ForceStopProcess();
            }
        }

        /// <summary>
        /// <para>Process.GetMainWindow</para>
        /// 
        /// Returns a Window object that represents the processes main window
        /// </summary>
        public IWindow GetMainWindow()
        {
            _logger.LogInformation("Process GetMainWindow()");
            return _componentFactory.CreateWindow(_process.MainWindowHandle);
        }

        /// <summary>
        /// mideza.Process should return the friendly name of the underlying process when converting to string
        /// </summary>
        public override string ToString() => _process?.ProcessName ?? "";
    }
}
