// Stand-in for the library's Chrome browser: Selenium's ChromeDriver with the chromedriver in the
// driver folder (Debian's chromium-driver, which starts Debian's chromium).
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using SeldaFen.Automation.Win32.Helpers;
using SeldaFen.Engine.ScriptBase.Components;

namespace SeldaFen.Automation.Win32.Web
{
    public class ChromeWebBrowser : WebBrowserBase
    {
        public ChromeWebBrowser(string driverPath, IWindowHelper windowHelper, IMouse mouse, IKeyboard keyboard)
            : base(driverPath, windowHelper, mouse, keyboard)
        {
        }

        protected override DriverService CreateService() => ChromeDriverService.CreateDefaultService(DriverPath);

        protected override IWebDriver CreateDriver(DriverService service, bool useInPrivateBrowsing)
        {
            var options = new ChromeOptions();
            options.AddArguments(ChromiumArguments.For(UserDataFolder, HasDisplay, useInPrivateBrowsing));
            return new ChromeDriver((ChromeDriverService)service, options);
        }
    }
}
