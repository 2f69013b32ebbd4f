/*
 * Creates ChildProcessWrapper instances behind IProcessFactory, either from a command line,
 * arguments and working directory or by attaching to an existing process id. Every instance gets
 * the one logger that the constructor requires to be non-null.
 */
using System;
using Microsoft.Extensions.Logging;

namespace Engine.OS.Win32.Process
{
    public class ProcessFactory : IProcessFactory
    {
        private readonly ILogger<ChildProcessWrapper> _logger;

        public ProcessFactory(ILogger<ChildProcessWrapper> logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _logger = logger;
        }

        public IChildProcessWrapper Create(string commandLine, string arguments, string workingDirectory)
        {
            return new ChildProcessWrapper(commandLine, arguments, workingDirectory, _logger);
        }

        public IChildProcessWrapper Attach(int processId)
        {
            return new ChildProcessWrapper(processId, _logger);
        }
    }
}
