// Stand-in for the library's Selenium browser: drives the browser through Selenium.WebDriver and the
// driver found in the driver folder (here Debian's chromedriver with chromium), and finds the
// browser's X window through the window helper.
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using OpenQA.Selenium;
using SeldaFen.Automation.Win32.Helpers;
using SeldaFen.Automation.Win32.WindowsAPI;
using SeldaFen.Engine.ScriptBase.Components;

namespace SeldaFen.Automation.Win32.Web
{
    public abstract class WebBrowserBase : IWebBrowser
    {
        private readonly IWindowHelper _windowHelper;
        private readonly IMouse _mouse;
        private readonly IKeyboard _keyboard;
        private DriverService _service;
        private IWebDriver _driver;
        private int _browserProcessId;

        protected WebBrowserBase(string driverPath, IWindowHelper windowHelper, IMouse mouse, IKeyboard keyboard)
        {
            DriverPath = driverPath ?? throw new ArgumentNullException(nameof(driverPath));
            _windowHelper = windowHelper ?? throw new ArgumentNullException(nameof(windowHelper));
            _mouse = mouse ?? throw new ArgumentNullException(nameof(mouse));
            _keyboard = keyboard ?? throw new ArgumentNullException(nameof(keyboard));
            UserDataFolder = Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid().ToString("N"));
        }

        public event EventHandler<CreatedProcess> OnProcessCreated;

        /// <summary>
        /// The folder that holds the browser's driver.
        /// </summary>
        protected string DriverPath { get; }

        /// <summary>
        /// A fresh profile folder for this browser, removed when it is disposed.
        /// </summary>
        protected string UserDataFolder { get; }

        public string Url => _driver?.Url;

        protected abstract DriverService CreateService();

        protected abstract IWebDriver CreateDriver(DriverService service, bool useInPrivateBrowsing);

        /// <summary>
        /// Without an X display the browser runs headless.
        /// </summary>
        protected static bool HasDisplay => !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"));

        public void StartBrowser(bool useInPrivateBrowsing)
        {
            _service = CreateService();
            _service.HideCommandPromptWindow = true;
            _service.SuppressInitialDiagnosticInformation = true;
            _driver = CreateDriver(_service, useInPrivateBrowsing);

            ReportProcess(_service.ProcessId);
            _browserProcessId = GetChildProcessIds(_service.ProcessId).FirstOrDefault();
            if (_browserProcessId != 0)
            {
                ReportProcess(_browserProcessId);
            }
        }

        public void Navigate(string url)
        {
            _driver.Navigate().GoToUrl(url);
        }

        public void Back()
        {
            _driver.Navigate().Back();
        }

        public IWebComponent[] FindAllBySelector(string selector, int timeoutInSeconds)
        {
            return WaitForElements(() => _driver.FindElements(By.CssSelector(selector)), timeoutInSeconds)
                .Select(element => (IWebComponent)new SeleniumWebComponent(_driver, element, selector, this))
                .ToArray();
        }

        public IAutomatableComponent GetBrowserWin32Component()
        {
            var window = _windowHelper.FindWindows(null, null, null)
                .FirstOrDefault(handle => Windows.GetWindowProcessId(handle) == _browserProcessId);
            if (window == IntPtr.Zero)
            {
                throw new InvalidOperationException("The browser has no window on the display");
            }

            return new AutomatableComponent(_mouse, _keyboard, window, false);
        }

        public WindowBounds ViewPortBounds()
        {
            var values = ((ReadOnlyCollection<object>)((IJavaScriptExecutor)_driver).ExecuteScript(
                "var r = window.devicePixelRatio;" +
                "return [(window.screenX + window.outerWidth - window.innerWidth) * r, (window.screenY + window.outerHeight - window.innerHeight) * r," +
                " window.innerWidth * r, window.innerHeight * r];"))
                .Select(Convert.ToDouble)
                .Select(value => (int)Math.Round(value))
                .ToArray();

            return new WindowBounds(values[0], values[1], values[2], values[3]);
        }

        public void Dispose()
        {
            try
            {
                _driver?.Quit();
            }
            finally
            {
                _driver?.Dispose();
                _service?.Dispose();
                _driver = null;
                _service = null;
                if (Directory.Exists(UserDataFolder))
                {
                    Directory.Delete(UserDataFolder, true);
                }
            }
        }

        /// <summary>
        /// Polls until at least one element is found or the timeout passes.
        /// </summary>
        internal static ReadOnlyCollection<IWebElement> WaitForElements(Func<ReadOnlyCollection<IWebElement>> find, int timeoutInSeconds)
        {
            var end = DateTime.Now.AddSeconds(timeoutInSeconds);
            var elements = find();
            while (elements.Count == 0 && DateTime.Now < end)
            {
                Thread.Sleep(200);
                elements = find();
            }

            return elements;
        }

        private void ReportProcess(int processId)
        {
            OnProcessCreated?.Invoke(this, new CreatedProcess(processId, Process.GetProcessById(processId).ProcessName));
        }

        /// <summary>
        /// The processes whose parent is <paramref name="parentId"/>, read from /proc (the fourth field of each stat file).
        /// </summary>
        private static int[] GetChildProcessIds(int parentId)
        {
            return Directory.GetDirectories("/proc")
                .Select(Path.GetFileName)
                .Where(name => name.All(char.IsDigit))
                .Where(name =>
                {
                    var stat = File.Exists($"/proc/{name}/stat") ? File.ReadAllText($"/proc/{name}/stat") : "";
                    var fields = stat.Substring(stat.LastIndexOf(')') + 1).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    return fields.Length > 1 && fields[1] == parentId.ToString();
                })
                .Select(int.Parse)
                .ToArray();
        }
    }
}
