/*
 * Maps a browser type to a web driver name, building the Chrome name from the major version of the
 * Chrome executable registered under the App Paths registry key.
 */
using System;
using System.Diagnostics;
using SeldaFen.Automation.Win32.Web;
using Microsoft.Win32;

namespace Engine.ScriptSandbox.Selenium
{
    public static class DriverHelper
    {
        /// <summary>
        /// IE and Edge map to fixed names, while Chrome appends its major version, so Chrome 120
        /// gives "Chrome120". Other types throw.
        /// </summary>
        public static string GetDriverName(BrowserTypes browserType)
        {
            switch (browserType)
            {
                case BrowserTypes.Chrome:
                    return $"Chrome{GetChromeVersion()}";
                case BrowserTypes.IE:
                    return "Edge17";
                case BrowserTypes.Edge:
                    return "Edge18";
                default:
                    throw new Exception($"Browser {browserType} is not supported");
            }
        }

        private static int GetChromeVersion()
        {
            using (var chromeInstallPath = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\chrome.exe"))
            {
                if (chromeInstallPath == null)
                    throw new Exception($"Could not find a valid Chrome installation");

                var chromePath = chromeInstallPath.GetValue("").ToString();
                // The program is launched only when the file has no product version.
                // "120.0.6099.224" yields 120, while an empty result fails parsing and throws
                // below.
                var version = (FileVersionInfo.GetVersionInfo(chromePath).ProductVersion ?? GetProgramVersion(chromePath)).Split('.');

                if (int.TryParse(version[0], out var majorVersion))
                    return majorVersion;

                throw new Exception($"Could not find a valid Chrome installation");
            }
        }

        /// <summary>
        /// A program without a Windows version resource (Chromium on Linux) tells its version when asked with
        /// --version ("Chromium 120.0.6099.224 ..."); "" when it does not.
        /// </summary>
        private static string GetProgramVersion(string programPath)
        {
            var startInfo = new ProcessStartInfo(programPath, "--version") { UseShellExecute = false, RedirectStandardOutput = true };
            using (var process = Process.Start(startInfo))
            {
                // Output is read to the end before waiting, so the child cannot block on a full
                // pipe while this side waits for it to exit.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return System.Text.RegularExpressions.Regex.Match(output, @"\d+(\.\d+)+").Value;
            }
        }
    }
}
