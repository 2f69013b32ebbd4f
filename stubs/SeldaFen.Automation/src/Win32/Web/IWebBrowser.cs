// Stand-in for the library's browser driven through Selenium, as the sandbox calls it.
using System;

namespace SeldaFen.Automation.Win32.Web
{
    public interface IWebBrowser : IDisposable
    {
        /// <summary>
        /// Raised for each process that <see cref="StartBrowser"/> creates.
        /// </summary>
        event EventHandler<CreatedProcess> OnProcessCreated;

        /// <summary>
        /// Raised when the browser's window moves or changes its size.
        /// </summary>
        event EventHandler OnBrowserBoundsChanged;

        string Url { get; }

        void StartBrowser(bool useInPrivateBrowsing);

        void Navigate(string url);

        void Back();

        /// <summary>
        /// The elements that match the CSS selector, waiting up to the timeout for the first; none when the time runs out.
        /// </summary>
        IWebComponent[] FindAllBySelector(string selector, int timeoutInSeconds);

        /// <summary>
        /// The element of the page at the screen point, in screen pixels; null when the page has none there.
        /// </summary>
        IWebComponent GetElementAt(int x, int y);

        Win32.IAutomatableComponent GetBrowserWin32Component();

        /// <summary>
        /// The page's area on the screen, in screen pixels.
        /// </summary>
        Win32.WindowBounds ViewPortBounds();
    }
}
