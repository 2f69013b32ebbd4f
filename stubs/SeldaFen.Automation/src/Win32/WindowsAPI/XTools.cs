// Stand-in for the user32 calls of the Windows desktop automation library: runs Debian's xdotool
// and the x11-utils programs (xwininfo, xprop) against the X display named in DISPLAY (Xvfb here).
using System;
using System.Diagnostics;
using System.Linq;

namespace SeldaFen.Automation.Win32.WindowsAPI
{
    internal static class XTools
    {
        /// <summary>
        /// Runs <paramref name="program"/> with each argument quoted and returns what it printed;
        /// throws when it fails.
        /// </summary>
        public static string Run(string program, params object[] arguments)
        {
            var startInfo = new ProcessStartInfo(program, string.Join(" ", arguments.Select(a => Quote(Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture)))))
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };

            using (var process = Process.Start(startInfo))
            {
                var error = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException($"{program} {arguments.FirstOrDefault()} failed: {error.Result.Trim()}");
                }

                return output;
            }
        }

        /// <summary>
        /// Runs the program like <see cref="Run"/>, answering null instead of throwing.
        /// </summary>
        public static string TryRun(string program, params object[] arguments)
        {
            try
            {
                return Run(program, arguments);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Runs an xdotool action; a failure throws, or answers false when <paramref name="continueOnError"/> is set.
        /// </summary>
        public static bool XdoTool(bool continueOnError, params object[] arguments)
        {
            try
            {
                Run("xdotool", arguments);
                return true;
            }
            catch (Exception)
            {
                if (continueOnError)
                {
                    return false;
                }

                throw;
            }
        }

        /// <summary>
        /// The X window id as xdotool and xwininfo take it.
        /// </summary>
        public static long Id(IntPtr window) => window.ToInt64();

        private static string Quote(string argument) => "\"" + argument.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
    }
}
