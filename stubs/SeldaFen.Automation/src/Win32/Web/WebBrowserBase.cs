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
        private Timer _boundsWatch;
        private IAutomatableComponent _browserWindow;
        private WindowBounds _lastBounds;
        private readonly object _boundsLock = new object();

        private const string ElementAtScript =
            "var r = window.devicePixelRatio, e = document.elementFromPoint(arguments[0] / r, arguments[1] / r);" +
            "if (!e) return null;" +
            "var path = [];" +
            "for (var p = e; p && p.nodeType === 1; p = p.parentElement) {" +
            " if (p.id) { path.unshift('#' + CSS.escape(p.id)); break; }" +
            " if (p === document.documentElement) { path.unshift('html'); break; }" +
            " var i = 1; for (var s = p.previousElementSibling; s; s = s.previousElementSibling) i++;" +
            " path.unshift(p.tagName.toLowerCase() + ':nth-child(' + i + ')'); }" +
            "return [e, path.join(' > ')];";

        protected WebBrowserBase(string driverPath, IWindowHelper windowHelper, IMouse mouse, IKeyboard keyboard)
        {
            // A Windows path (.\Drivers\Chrome120) is read with its backslashes as folder separators.
            DriverPath = (driverPath ?? throw new ArgumentNullException(nameof(driverPath))).Replace('\\', Path.DirectorySeparatorChar);
            _windowHelper = windowHelper ?? throw new ArgumentNullException(nameof(windowHelper));
            _mouse = mouse ?? throw new ArgumentNullException(nameof(mouse));
            _keyboard = keyboard ?? throw new ArgumentNullException(nameof(keyboard));
            UserDataFolder = Path.Combine(Path.GetTempPath(), "browser-" + Guid.NewGuid().ToString("N"));
        }

        public event EventHandler<CreatedProcess> OnProcessCreated;

        public event EventHandler OnBrowserBoundsChanged;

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

            if (HasDisplay)
            {
                _boundsWatch = new Timer(_ => WatchBounds(), null, 500, 500);
            }
        }

        /// <summary>
        /// Finds the element with the page's own hit test and names it by a CSS selector: the nearest id, else
        /// each element's place among its siblings from the document's root.
        /// </summary>
        public IWebComponent GetElementAt(int x, int y)
        {
            var viewPort = ViewPortBounds();
            var found = (ReadOnlyCollection<object>)((IJavaScriptExecutor)_driver).ExecuteScript(ElementAtScript, x - viewPort.X, y - viewPort.Y);
            return found == null ? null : new SeleniumWebComponent(_driver, (IWebElement)found[0], (string)found[1], this);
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
            _boundsWatch?.Dispose();
            _boundsWatch = null;
            try
            {
                _driver?.Quit();
            }
            finally
            {
                // The driver disposes its service, also when it fails to start; a service that never started throws
                // when it is disposed.
                _driver?.Dispose();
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

        /// <summary>
        /// Reads the browser window's place on the display and raises <see cref="OnBrowserBoundsChanged"/> when it
        /// differs from the last reading; a window not (yet) on the display is looked for again next time.
        /// </summary>
        private void WatchBounds()
        {
            if (!Monitor.TryEnter(_boundsLock))
            {
                return;
            }

            try
            {
                _browserWindow = _browserWindow ?? GetBrowserWin32Component();
                var bounds = _browserWindow.GetWindowRectangle();
                var changed = _lastBounds != null && !bounds.Equals(_lastBounds);
                _lastBounds = bounds;
                if (changed)
                {
                    OnBrowserBoundsChanged?.Invoke(this, EventArgs.Empty);
                }
            }
            catch (Exception)
            {
                _browserWindow = null;
            }
            finally
            {
                Monitor.Exit(_boundsLock);
            }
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
