using System;
using System.Diagnostics;
using SeldaFen.Automation.Win32.Web;
using Microsoft.Win32;

namespace Engine.ScriptSandbox.Selenium
{
    public static class DriverHelper
    {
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

                var version = FileVersionInfo.GetVersionInfo(chromeInstallPath.GetValue("").ToString()).ProductVersion.Split('.');

                if (int.TryParse(version[0], out var majorVersion))
                    return majorVersion;

                throw new Exception($"Could not find a valid Chrome installation");
            }
        }
    }
}
