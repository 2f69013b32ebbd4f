using System;
using ScriptRunner.Logging.Interfaces;
using ScriptRunner.OS.Win32.Extensions;
using ScriptRunner.OS.Win32.FileSystemWrapper;
using ScriptRunner.OS.Win32.Process;
using ScriptRunner.OS.Win32.RegistryWrapper;
using ScriptRunner.Runner.Factories;
using SeldaFen.Automation.Win32.Helpers;
using IProcess = SeldaFen.Engine.ScriptBase.Components.IProcess;
using IWindow = SeldaFen.Engine.ScriptBase.Components.IWindow;

namespace ScriptRunner.Runner.ScriptComponents
{
    /// <summary>
    /// Operating system component for starting processes, finding windows, reading environment
    /// variables and changing files, folders and the registry.
    /// </summary>
    public class OperatingSystem : SeldaFen.Engine.ScriptBase.Components.IOperatingSystem
    {
        private readonly IComponentFactory _componentFactory;
        private readonly IFileSystemWrapper _fileSystemWrapper;
        private readonly ILogger _logger;
        private readonly IProcessFactory _processFactory;
        private readonly IRegistryWrapper _registryWrapper;
        private readonly IWindowHelper _windowHelper;

        public OperatingSystem(IProcessFactory processFactory, IWindowHelper windowHelper, ILogger logger, IFileSystemWrapper fileSystemWrapper, IRegistryWrapper registryWrapper, IComponentFactory componentFactory)
        {
            if (processFactory == null)
                throw new ArgumentNullException(nameof(processFactory));

            if (windowHelper == null)
                throw new ArgumentNullException(nameof(windowHelper));

            if (logger == null)
                throw new ArgumentNullException(nameof(logger));

            if (componentFactory == null)
                throw new ArgumentNullException(nameof(componentFactory));

            if (fileSystemWrapper == null)
                throw new ArgumentNullException(nameof(fileSystemWrapper));

            if (registryWrapper == null)
                throw new ArgumentNullException(nameof(registryWrapper));

            _processFactory = processFactory;
            _windowHelper = windowHelper;
            _logger = logger;
            _fileSystemWrapper = fileSystemWrapper;
            _registryWrapper = registryWrapper;
            _componentFactory = componentFactory;
        }

        public IProcess ShellExecute(string commandLine, string workingFolder, bool waitForProcessEnd, int timeout, bool continueOnError, bool forceKillOnExit = true)
        {
            _logger.Log($"OperatingSystem.ShellExecute(commandLine={commandLine}, workingFolder={workingFolder}, waitForProcessEnd={waitForProcessEnd}, timeout={timeout}, continueOnError={continueOnError}, forceKillOnExit={forceKillOnExit})");

            var processWrapper = _processFactory.Create(commandLine, workingFolder);
            // No start options are passed; continueOnError is always true at start, and the
            // caller's flag is only applied while waiting for exit.
            processWrapper.StartProcess(null, true, forceKillOnExit);

            if (waitForProcessEnd)
                WaitUntilProcessExited(timeout, processWrapper, continueOnError);

            return _componentFactory.CreateProcess(processWrapper);
        }

        private void WaitUntilProcessExited(int timeout, IProcessWrapper processWrapper, bool continueOnError)
        {
            // Timeout is in seconds, as the exception message below states.
            new Func<bool>(() => processWrapper.ProcessHasExited).WaitUntilTrue(timeout, _logger.LogHeartbeat);

            if (!processWrapper.ProcessHasExited)
            {
                // Failure to kill is only logged, so the timeout outcome below is still reported
                // or thrown.
                try
                {
                    processWrapper.ForceStopProcess();
                }
                catch (Exception e)
                {
                    _logger.Log("Unable to forcefully stop the process: " + e.Message, LogLevels.Error);
                }

                if (continueOnError)
                {
                    _logger.Log("The process " + processWrapper.ProcessName + " did not end within the specified timeout",
                        LogLevels.Error);
                }
                else
                {
                    throw new Exception($"The process {processWrapper.ProcessName} has not exited within the timeout of {timeout} seconds.");
                }
            }
        }

        public IWindow FindWindow(string title, string className, string processName, int timeoutInSeconds, bool continueOnError)
        {
            var matchingWindows = new IntPtr[0];

            _logger.Log($"OperatingSystem.FindWindow(title={title}, className={className}, processName={processName}, timeout={timeoutInSeconds})");

            // Succeeds only when exactly one window matches; several matches keep polling until
            // the timeout.
            var waitCondition = new Func<bool>(() =>
            {
                matchingWindows = _windowHelper.FindWindows(className, title, processName);
                return matchingWindows.Length == 1;
            });

            // Start time is recorded to charge the search time against the responsiveness wait
            // below.
            var start = DateTime.Now;
            var windowFound = waitCondition.WaitUntilTrue(timeoutInSeconds, _logger.LogHeartbeat);

            if (!windowFound)
            {
                // The last poll decides the message: more than one match reports multiple windows,
                // otherwise none.
                var message = matchingWindows?.Length > 1
                    ? $"Multiple windows were found with the conditions title={title}, className={className}, processName={processName}"
                    : $"No window was found with the conditions title={title}, className={className}, processName={processName}";

                if (continueOnError)
                    _logger.Log(message, LogLevels.Error);
                else
                    throw new Exception(message);
            }
            else if (!SeldaFen.Automation.Win32.AutomatableComponent.WindowIsResponsive(matchingWindows[0]))
            {
                _logger.Log("The window was found, but is it unresponsive. Waiting for it to respond.", LogLevels.Error);
                var timeCondition = new Func<bool>(() => SeldaFen.Automation.Win32.AutomatableComponent.WindowIsResponsive(matchingWindows[0]));

                var secondsElapsed = (int) (DateTime.Now - start).TotalSeconds;
                // At least 20 seconds are granted, e.g. a 30-second timeout with 25 seconds spent
                // leaves 5, so 20 is used.
                var waitTime = Math.Max(20, timeoutInSeconds - secondsElapsed);

                // The window is returned even when it stays unresponsive after this wait.
                timeCondition.WaitUntilTrue(waitTime);
            }

            if (!windowFound)
                return null;

            return _componentFactory.CreateWindow(matchingWindows[0]);
        }

        public string GetEnvironmentVariable(string variableName, bool continueOnError = false)
        {
            // Blank names are rejected up front; continueOnError is not used.
            if (string.IsNullOrWhiteSpace(variableName))
            {
                throw new InvalidOperationException("The argument variableName cannot be null or empty in GetEnvironmentVariable.");
            }

            try
            {
                // Returns null when the variable does not exist.
                return Environment.GetEnvironmentVariable(variableName);
            }
            catch (System.Security.SecurityException e)
            {
                throw new InvalidOperationException("No permission to read the " + variableName + " variable: " + e.Message);
            }
        }

        /// <summary>
        /// An existing destination file is replaced only when overwrite is set.
        /// </summary>
        public void CopyFile(string sourcePath, string destinationPath, bool continueOnError = false, bool overwrite = true)
        {
            _logger.Log("OperatingSystem.CopyFile(sourcePath=" + sourcePath + ", destinationPath=" + destinationPath + ")");

            try
            {
                _fileSystemWrapper.CopyFile(sourcePath, destinationPath, overwrite);
            }
            catch (Exception e)
            {
                _logger.Log("Error in CopyFile " + e.Message, LogLevels.Error);
                // With continueOnError the error is only logged; otherwise the original exception
                // is rethrown with its stack.
                if (!continueOnError)
                    throw;
            }
        }

        public void CopyFolder(string sourcePath, string destinationPath, bool continueOnError = false, bool overwrite = true)
        {
            _logger.Log("OperatingSystem.CopyFolder(sourcePath=" + sourcePath + ", destinationPath=" + destinationPath + ")");

            try
            {
                _fileSystemWrapper.CopyFolder(sourcePath, destinationPath, overwrite);
            }
            catch (Exception e)
            {
                _logger.Log("Error in CopyFolder " + e.Message, LogLevels.Error);
                if (!continueOnError)
                    throw;
            }
        }

        public void RemoveFile(string path, bool continueOnError)
        {
            _logger.Log("OperatingSystem.RemoveFile(path=" + path + ")");

            try
            {
                _fileSystemWrapper.RemoveFile(path);
            }
            catch (Exception e)
            {
                _logger.Log("Error in RemoveFile " + e.Message, LogLevels.Error);
                if (!continueOnError)
                    throw;
            }
        }

        public void RemoveFolder(string path, bool continueOnError)
        {
            _logger.Log("OperatingSystem.RemoveFolder(path=" + path + ")");

            try
            {
                _fileSystemWrapper.RemoveFolder(path);
            }
            catch (Exception e)
            {
                _logger.Log("Error in RemoveFolder " + e.Message, LogLevels.Error);
                if (!continueOnError)
                    throw;
            }
        }

        /// <summary>
        /// An invalid path throws ArgumentException instead of answering false.
        /// </summary>
        public bool FileExists(string path)
        {
            try
            {
                System.IO.Path.GetFullPath(path);
            }
            catch
            {
                throw new ArgumentException("The given path is not valid");
            }

            return System.IO.File.Exists(path);
        }

        public bool DirectoryExists(string path)
        {
            try
            {
                System.IO.Path.GetFullPath(path);
            }
            catch
            {
                throw new ArgumentException("The given path is not valid");
            }

            return _fileSystemWrapper.DirectoryExists(path);
        }

        /// <summary>
        /// An existing destination folder is refused unless overWrite is set.
        /// </summary>
        public void UnzipFile(string sourcePath, string destinationFolder, bool continueOnError = false, bool overWrite = false)
        {
            _logger.Log("OperatingSystem.UnzipFile(sourcePath=" + sourcePath + ", destinationFolder=" + destinationFolder + ")");

            try
            {
                if (!overWrite && _fileSystemWrapper.DirectoryExists(destinationFolder))
                    throw new Exception($"Directory {destinationFolder} already exists");

                _fileSystemWrapper.ExtractZip(sourcePath, destinationFolder, overWrite);
            }
            catch (Exception e)
            {
                _logger.Log("Error while extracting zip file: " + e.Message, LogLevels.Error);
                if (!continueOnError)
                    throw;
            }
        }

        public void RegImport(string registryFile, bool continueOnError)
        {
            _logger.Log("OperatingSystem.RegImport(registryFile=" + registryFile + ")");

            try
            {
                _registryWrapper.RegImport(registryFile);
            }
            catch (Exception e)
            {
                _logger.Log("Error in RegImport " + e.Message, LogLevels.Error);
                if (!continueOnError)
                    throw;
            }
        }
    }
}
