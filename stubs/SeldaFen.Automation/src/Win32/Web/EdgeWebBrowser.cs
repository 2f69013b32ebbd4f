// Stand-in for the library's Edge browser: Selenium's EdgeDriver with the msedgedriver in the
// driver folder (Debian ships no Edge; the Chromium-based Edge takes Chromium's arguments).
using OpenQA.Selenium;
using OpenQA.Selenium.Edge;
using SeldaFen.Automation.Win32.Helpers;
using SeldaFen.Engine.ScriptBase.Components;

namespace SeldaFen.Automation.Win32.Web
{
    public class EdgeWebBrowser : WebBrowserBase
    {
        public EdgeWebBrowser(string driverPath, IWindowHelper windowHelper, IMouse mouse, IKeyboard keyboard)
            : base(driverPath, windowHelper, mouse, keyboard)
        {
        }

        protected override DriverService CreateService() => EdgeDriverService.CreateDefaultService(DriverPath);

        protected override IWebDriver CreateDriver(DriverService service, bool useInPrivateBrowsing)
        {
            var options = new EdgeOptions();
            options.AddArguments(ChromiumArguments.For(UserDataFolder, HasDisplay, useInPrivateBrowsing));
            return new EdgeDriver((EdgeDriverService)service, options);
        }
    }
}
