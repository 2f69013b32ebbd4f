using System;
using SeldaFen.Engine.ScriptBase.Components;
using Microsoft.Extensions.Logging;
using ScriptRunner.OS.Win32.Extensions;
using ScriptRunner.OS.Win32.Process;

namespace Engine.ScriptSandbox.ScriptComponents
{
    /// <summary>
    /// Commands for finding windows and waiting for processes
    /// </summary>
    public partial class OperatingSystem
    {
        /// <summary>
        /// <para>OperatingSystem.FindWindow OPTION_Title OPTION_ClassName OPTION_ProcessName OPTION_TimeOut OPTION_ContinueOnError</para>
        /// 
        /// Finds a top-level window and returns a Window object for it. Exactly one window must match the conditions.
        /// 
        /// <para>OPTION_Title: Optional. Regular expression on the title of the window.</para>
        /// <para>OPTION_ClassName: Optional. Regular expression on the class of the window.</para>
        /// <para>OPTION_ProcessName: Optional. Regular expression on the name of the process that owns the window.</para>
        /// <para>OPTION_TimeOut: Optional. Default 30 seconds. The number of seconds to wait for the window to appear.</para>
        /// <para>OPTION_ContinueOnError: Optional. Default False. When True, the Engine logs a warning and returns null if the window is not found.</para>
        /// </summary>
        public IWindow FindWindow(string title, string className, string processName, int timeoutInSeconds, bool continueOnError)
        {
            var matchingWindows = new IntPtr[0];

            _logger.LogInformation($"OperatingSystem.FindWindow(title={title}, className={className}, processName={processName}, timeout={timeoutInSeconds})");

            var waitCondition = new Func<bool>(() =>
            {
                matchingWindows = _windowHelper.FindWindows(className, title, processName);
                return matchingWindows.Length == 1;
            });

            var start = DateTime.Now;
            var windowFound = waitCondition.WaitUntilTrue(timeoutInSeconds, _logger.LogHeartbeat);

            if (!windowFound)
            {
                var message = matchingWindows?.Length > 1
                    ? $"Multiple windows were found with the conditions title={title}, className={className}, processName={processName}"
                    : $"No window was found with the conditions title={title}, className={className}, processName={processName}";

                if (continueOnError)
                {
                    _logger.LogWarning(message);
                    return null;
                }

                throw new Exception(message);
            }

            if (!SeldaFen.Automation.Win32.AutomatableComponent.WindowIsResponsive(matchingWindows[0]))
            {
                _logger.LogWarning("The window was found, but is it unresponsive. Waiting for it to respond.");
                var timeCondition = new Func<bool>(() => SeldaFen.Automation.Win32.AutomatableComponent.WindowIsResponsive(matchingWindows[0]));
                var secondsElapsed = (int)(DateTime.Now - start).TotalSeconds;
                timeCondition.WaitUntilTrue(Math.Max(20, timeoutInSeconds - secondsElapsed));
            }

            return _componentFactory.CreateWindow(matchingWindows[0]);
        }

        private void WaitUntilProcessExited(int timeout, IProcessWrapper processWrapper, bool continueOnError)
        {
            new Func<bool>(() => processWrapper.ProcessHasExited).WaitUntilTrue(timeout, _logger.LogHeartbeat);

            if (!processWrapper.ProcessHasExited)
            {
                try
                {
                    processWrapper.ForceStopProcess();
                }
                catch (Exception e)
                {
                    _logger.LogWarning("Unable to forcefully stop the process: " + e.Message);
                }

                if (continueOnError)
                {
                    _logger.LogWarning($"The process {processWrapper.ProcessName} did not end within the specified timeout");
                }
                else
                {
                    throw new Exception($"The process {processWrapper.ProcessName} has not exited within the timeout of {timeout} seconds.");
                }
            }
        }
    }
}
