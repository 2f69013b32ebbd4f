using System;
using Microsoft.Extensions.Logging;
using ScriptRunner.OS.Win32.Extensions;
using SeldaFen.Automation.Win32.Helpers;

namespace ScriptRunner.OS.Win32.Process
{
    public class ProcessFactory : IProcessFactory
    {
        private readonly IWindowHelper _windowHelper;
        private readonly IProcessRegistry _processRegistry;
        private readonly Action<string> _log;
        private readonly Action _heartbeat;

        /// <summary>
        /// For the engine's sandbox, which logs through Microsoft.Extensions.Logging.
        /// </summary>
        public ProcessFactory(IWindowHelper windowHelper, IProcessRegistry processRegistry, ILogger logger)
            : this(windowHelper, processRegistry, logger == null ? (Action<string>)null : m => logger.LogInformation(m), () => logger.LogHeartbeat())
        {
        }

        /// <summary>
        /// For the script runner, which logs through its own logger.
        /// </summary>
        public ProcessFactory(IWindowHelper windowHelper, IProcessRegistry processRegistry, ScriptRunner.Logging.Interfaces.ILogger logger)
            : this(windowHelper, processRegistry, logger == null ? (Action<string>)null : logger.Log, () => logger.LogHeartbeat())
        {
        }

        private ProcessFactory(IWindowHelper windowHelper, IProcessRegistry processRegistry, Action<string> log, Action heartbeat)
        {
            _windowHelper = windowHelper ?? throw new ArgumentNullException(nameof(windowHelper));
            _processRegistry = processRegistry ?? throw new ArgumentNullException(nameof(processRegistry));
            _log = log ?? throw new ArgumentNullException("logger");
            _heartbeat = heartbeat;
        }

        public IProcessWrapper Create(string commandLine, string workingFolder)
        {
            return new ProcessWrapper(commandLine, workingFolder, _windowHelper, _processRegistry, _log, _heartbeat);
        }

        public IProcessWrapper Attach(int processId)
        {
            return new ProcessWrapper(processId, _windowHelper, _processRegistry, _log, _heartbeat);
        }
    }
}
