namespace SeldaFen.Engine.ScriptBase.Components
{
    public interface IWebBrowser
    {
        /// <summary>
        /// Launches a web browser and opens the test URL.
        /// </summary>
        /// <param name="useInPrivateBrowsing">Specify if the browser is launched in a private mode.</param>
        /// <param name="expectedUrl">Regex match on the expected URL that was opened.</param>
        /// <param name="timeout">Time in seconds to wait for the Browser main window to appear.</param>
        /// <param name="continueOnError">Specify if the script should continue execution if this action  fails.</param>
        bool StartBrowser(bool useInPrivateBrowsing = false, string expectedUrl = null, int timeout = 60, bool continueOnError = false);

        void StopBrowser();

        /// <summary>
        /// timerName may be left null; the default passes no timer name.
        /// </summary>
        void Navigate(string url, string timerName = null);

        /// <summary>
        /// Waits for the browser to navigate to a given URL.
        /// </summary>
        /// <param name="url">the URL the browser is waiting for</param>
        /// <param name="timeout">Time in seconds to wait for the URL.</param>
        /// <param name="continueOnError">Specify if the script should continue execution if this action  fails.</param>
        /// <returns>True if the URL we are waiting for is found within the specified time</returns>
        bool WaitForUrl(string url, string timerName = null, int timeout = 60, bool continueOnError = false);

        void Back();

        string InitialUrl { get; }

        string CurrentUrl { get; }

        /// <summary>
        /// Single-match lookup. The plural form below has no continueOnError flag and only takes a
        /// timeout.
        /// </summary>
        IWebComponent FindWebComponentBySelector(string selector, int timeout = 30, bool continueOnError = false);

        IWebComponent[] FindAllWebComponentsBySelector(string selector, int timeout = 30);

        /// <summary>
        /// Bounds of the page view port, as distinct from the whole window returned by
        /// GetBrowserWindow.
        /// </summary>
        WindowCoordinates GetBrowserViewPortBounds();

        IWindow GetBrowserWindow();

    }
}
