// Stand-in detail of the library's Chromium-based browsers: the command line that lets the browser
// run here as root under Xvfb (or headless), with a fresh profile and no calls to outside services.
namespace SeldaFen.Automation.Win32.Web
{
    internal static class ChromiumArguments
    {
        public static string[] For(string userDataFolder, bool hasDisplay, bool useInPrivateBrowsing)
        {
            return new[]
            {
                "--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking",
                "--disable-component-update", "--disable-sync", "--user-data-dir=" + userDataFolder,
                hasDisplay ? "--window-position=0,0" : "--headless",
                useInPrivateBrowsing ? "--incognito" : "--no-default-browser-check"
            };
        }
    }
}
