/*
 * Wraps a browser automation instance from the component factory so scripts can start a browser,
 * navigate, wait for a URL and find page elements, which the factory turns into script components.
 * StartBrowser must be called first: it creates the instance, hooks its process-created event into
 * the process registry and sets the field that most other members use without a null check. Named
 * timers in the timer registry surround navigation and URL waits. They are started before the
 * action, stopped on success and cancelled when a wait times out. URL waits poll MatchUrl, which
 * compares the current URL case-insensitively against a wildcard pattern.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Engine.ScriptSandbox.Factories;
using Engine.ScriptSandbox.Timers;
using SeldaFen.Engine.ScriptBase.Components;
using Microsoft.Extensions.Logging;
using ScriptRunner.OS.Win32.Extensions;
using ScriptRunner.OS.Win32.Process;

namespace Engine.ScriptSandbox.ScriptComponents
{
    public class WebBrowser : IWebBrowser
    {
        /// <summary>
        /// Timer name used only for the initial navigation in StartBrowser.
        /// </summary>
        private const string PageLoadTimerId = "page_load";
        private readonly IComponentFactory _componentFactory;
        private readonly ITimerRegistry _timerRegistry;
        private readonly IProcessRegistry _processRegistry;
        private readonly ILogger _logger;
        /// <summary>
        /// Null before StartBrowser and again after StopBrowser; Navigate, Back, the find methods
        /// and the window methods dereference it directly, while CurrentUrl and MatchUrl use a
        /// null-conditional read.
        /// </summary>
        private SeldaFen.Automation.Win32.Web.IWebBrowser _browserInstance;

        public WebBrowser(IComponentFactory componentFactory,
            ITimerRegistry timerRegistry,
            IProcessRegistry processRegistry,
            string initialUrl,
            ILogger logger)
        {
            _componentFactory = componentFactory ?? throw new ArgumentNullException(nameof(componentFactory));
            _timerRegistry = timerRegistry ?? throw new ArgumentNullException(nameof(timerRegistry));
            _processRegistry = processRegistry ?? throw new ArgumentNullException(nameof(processRegistry));
            InitialUrl = initialUrl;
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        /// <summary>
        /// The page-load timer and URL wait run only when InitialUrl is non-blank. With a blank
        /// expectedUrl, startResult stays true, so the timer is stopped as soon as Navigate
        /// returns.
        /// </summary>
        public bool StartBrowser(bool useInPrivateBrowsing = false, string expectedUrl = null, int timeout = 60,
            bool continueOnError = false)
        {
            var startResult = true;
            _logger.LogInformation($"StartBrowser(\"{useInPrivateBrowsing}\")");
            _browserInstance = _componentFactory.CreateBrowser();
            // Subscribing before StartBrowser lets a process created during startup reach the
            // process registry.
            _browserInstance.OnProcessCreated += _browserInstance_OnProcessCreated;
            _browserInstance.StartBrowser(useInPrivateBrowsing);

            if (!string.IsNullOrWhiteSpace(InitialUrl))
            {
                _timerRegistry.StartTimer(PageLoadTimerId);
                _browserInstance.Navigate(InitialUrl);
                if (!string.IsNullOrWhiteSpace(expectedUrl))
                {
                    startResult = ConditionExtensions.WaitUntilTrue(() => MatchUrl(expectedUrl), timeout, () => _logger.LogInformation("."));
                }

                if (startResult)
                {
                    _timerRegistry.StopTimer(PageLoadTimerId);
                }
                else
                {
                    _timerRegistry.CancelTimer(PageLoadTimerId);
                }
            }

            // startResult can only be false here when InitialUrl was set and the wait for
            // expectedUrl failed; with continueOnError the method returns false instead of
            // throwing.
            if (startResult == false && continueOnError == false)
            {
                throw new Exception($"Url {expectedUrl} did not appear in the brwoser within the specified timeout");
            }

            return startResult;
        }

        /// <summary>
        /// The timer is optional and covers only the polling wait; on timeout it is cancelled
        /// rather than stopped, then the method either throws or returns false depending on
        /// continueOnError.
        /// </summary>
        public bool WaitForUrl(string url,
            string timerName = null,
            int timeout = 60,
            bool continueOnError = false)
        {
            Func<bool> tryUrl = () => MatchUrl(url);

            if (!string.IsNullOrWhiteSpace(timerName))
            {
                _timerRegistry.StartTimer(timerName);
            }

            var result = ConditionExtensions.WaitUntilTrue(tryUrl, timeout, () => _logger.LogInformation("."));

            if (!string.IsNullOrWhiteSpace(timerName))
            {
                if (result)
                {
                    _timerRegistry.StopTimer(timerName);
                }
                else
                {
                    _timerRegistry.CancelTimer(timerName);
                }
            }
            if (result == false && continueOnError == false)
            {
                throw new Exception($"Url {url} did not appear in the brwoser within the specified timeout");
            }

            return result;
        }

        private void _browserInstance_OnProcessCreated(object sender, SeldaFen.Automation.Win32.Web.CreatedProcess e)
        {
            _processRegistry.ProcessStarted(e.Id, e.Name, true);
        }

        /// <summary>
        /// Repeated calls do nothing once the instance has been disposed and cleared; a later
        /// StartBrowser creates a fresh instance.
        /// </summary>
        public void StopBrowser()
        {
            if (_browserInstance != null)
            {
                _logger.LogInformation("StopBrowser()");
                _browserInstance.Dispose();
                _browserInstance = null;
            }
        }

        public void Navigate(string url, string timerName)
        {
            _logger.LogInformation($@"Navigate(""{url}"", ""{timerName}"")");
            // With a blank timerName nothing is timed; otherwise the timer spans just the Navigate
            // call.
            if (!string.IsNullOrWhiteSpace(timerName))
            {
                _timerRegistry.StartTimer(timerName);
            }

            _browserInstance.Navigate(url);

            if (!string.IsNullOrWhiteSpace(timerName))
            {
                _timerRegistry.StopTimer(timerName);
            }
        }

        public void Back()
        {
            _browserInstance.Back();
        }

        public IWebComponent FindWebComponentBySelector(string selector, int timeoutInSeconds, bool continueOnError)
        {
            _logger.LogInformation($"FindWebComponentBySelector(\"{selector}\", {timeoutInSeconds}, {continueOnError});");

            var element = _browserInstance.FindAllBySelector(selector, timeoutInSeconds);

            // Exactly one match is required: zero or several matches both return null with
            // continueOnError, or throw without it.
            if (element.Length == 0)
            {
                if (continueOnError)
                {
                    return null;
                }
                throw new Exception($@"The element with selector {selector} was not found");
            }
            if (element.Length > 1)
            {
                if (continueOnError)
                {
                    return null;
                }
                throw new Exception($@"Multiple elements with selector {selector} were found");
            }

            return _componentFactory.CreateWebComponent(element[0]);
        }

        public IWebComponent[] FindAllWebComponentsBySelector(string selector, int timeoutInSeconds = 30)
        {
            _logger.LogInformation($"FindAllWebComponentsBySelector(\"{selector}\", {timeoutInSeconds});");

            var elements = _browserInstance.FindAllBySelector(selector, timeoutInSeconds);
            // Returns an empty array when nothing matches, never null and never an exception for a
            // miss.
            return elements.Select(el => _componentFactory.CreateWebComponent(el)).ToArray();
        }

        public IWindow GetBrowserWindow()
        {
            _logger.LogInformation("GetBrowserWindow()");
            var browserWindow = _browserInstance.GetBrowserWin32Component();
            return _componentFactory.CreateWindow(browserWindow.WindowHandle);
        }

        /// <summary>
        /// Converts the viewport rectangle into coordinates tied to a new mouse component from the
        /// factory.
        /// </summary>
        public WindowCoordinates GetBrowserViewPortBounds()
        {
            var winRect = _browserInstance.ViewPortBounds();
            return new WindowCoordinates(_componentFactory.CreateMouse(), winRect.Left, winRect.Top, winRect.Width, winRect.Height);
        }

        public string CurrentUrl
        {
            get
            {
                _logger.LogInformation("Url; // Get");
                return _browserInstance?.Url;
            }
        }

        public string InitialUrl { get; }

        #region Private Helper Methods

        private bool MatchUrl(string expectedUrl)
        {
            var guid = Guid.NewGuid().ToString();

            return TextMatches(_browserInstance?.Url.Replace("?", guid), expectedUrl.Replace("??", guid));
        }

        private static bool TextMatches(string value, string matchAgainst)
        {
            // An empty pattern matches any URL, including none; otherwise a null or empty URL
            // fails. Both sides are lower-cased, so matching ignores case.
            return string.IsNullOrEmpty(matchAgainst) || (!string.IsNullOrEmpty(value) &&
                                                          Regex.IsMatch(value.ToLower(), WildCardToRegular(matchAgainst.ToLower())));
        }
        private static string WildCardToRegular(string value)
        {
            // Regex.Escape turns '*' and '?' into "\*" and "\?", which are then swapped for ".*"
            // and "."; anchors force a whole-string match, so "a*b?" becomes "^a.*b.$".
            return "^" + Regex.Escape(value).Replace("\\?", ".").Replace("\\*", ".*") + "$";
        }

        #endregion
    }
}
