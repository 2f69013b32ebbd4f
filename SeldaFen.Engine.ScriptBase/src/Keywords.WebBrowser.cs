/*
 * Gives ScriptBase its browser keywords: each one first checks that ApplicationType is Browser and
 * throws before touching the Browser field if it is not, then forwards the call unchanged.
 * ApplicationType is read from the Application field, so that field must be set too. Because Web
 * is an alias of Browser in ApplicationTypes, an application typed Web passes the check, while any
 * Windows alias fails it.
 */
using System;
using SeldaFen.Engine.ScriptBase.Components;

namespace SeldaFen.Engine.ScriptBase
{
    public abstract partial class ScriptBase
    {
        /// <summary>
        /// On a Windows application this throws even if the Browser field is set, so no browser is
        /// started.
        /// </summary>
        public bool StartBrowser(bool useInPrivateBrowsing =false, string expectedUrl=null, int timeout = 60, bool continueOnError = false)
        {
                if (ApplicationType != ApplicationTypes.Browser)
                {
                    throw new Exception("The StartBrowser command may only be used for Browser applications.");
                }
               return Browser.StartBrowser(useInPrivateBrowsing, expectedUrl, timeout, continueOnError);
        }
        
        /// <summary>
        /// Waits for the browser to navigate to a given URL.
        /// </summary>
        /// <param name="url">the URL the browser is waiting for</param>
        /// <param name="timeout">Time in seconds to wait for the URL.</param>
        /// <param name="continueOnError">Specify if the script should continue execution if this action  fails.</param>
        /// <returns>True if the URL we are waiting for is found within the specified time</returns>
        public bool WaitForUrl(string url, string timerName = null, int timeout = 60, bool continueOnError = false)
        {
                // The timerName is passed through unchanged; what is done with it is up to the
                // Browser implementation.
                if (ApplicationType != ApplicationTypes.Browser)
                {
                    throw new Exception("The WaitForUrl command may only be used for Browser applications.");
                }
               return Browser.WaitForUrl(url, timerName, timeout, continueOnError);
        }

        /// <summary>
        /// The check runs first here as well, so calling StopBrowser on a Windows application
        /// throws instead of doing nothing.
        /// </summary>
        public void StopBrowser()
        {
                if (ApplicationType != ApplicationTypes.Browser)
                {
                    throw new Exception("The StopBrowser command may only be used for Browser applications.");
                }
                Browser.StopBrowser();
        }

        public void Navigate(string url, string timerName = null)
        {
                if (ApplicationType != ApplicationTypes.Browser)
                {
                    throw new Exception("The Navigate command may only be used for Browser applications.");
                }
                Browser.Navigate(url, timerName);
        }

        public void Back()
        {
                if (ApplicationType != ApplicationTypes.Browser)
                {
                    throw new Exception("The Back command may only be used for Browser applications.");
                }
                Browser.Back();
        }

        /// <summary>
        /// The two URL properties throw InvalidOperationException, while the methods throw a plain
        /// Exception; a catch for InvalidOperationException handles only the properties.
        /// </summary>
        public string InitialUrl
        {
            get
            {
                if (ApplicationType != ApplicationTypes.Browser)
                {
                    throw new System.InvalidOperationException("The InitialUrl field may only be used for Browser applications.");
                }
                return Browser.InitialUrl;
            }
        }

       public string CurrentUrl
        {
            get
            {
                if (ApplicationType != ApplicationTypes.Browser)
                {
                    throw new System.InvalidOperationException("The CurrentUrl field may only be used for Browser applications.");
                }
                return Browser.CurrentUrl;
            }
        }

        /// <summary>
        /// Returns whatever the Browser field finds, with the timeout and continueOnError values
        /// passed on unchanged.
        /// </summary>
        public IWebComponent FindWebComponentBySelector(string selector, int timeout = 30, bool continueOnError = false)
        {
            if (ApplicationType != ApplicationTypes.Browser)
            {
                throw new Exception("The FindWebComponentBySelector command may only be used for Browser applications.");
            }
            return Browser.FindWebComponentBySelector(selector, timeout, continueOnError);
        }

        public IWebComponent[] FindAllWebComponentsBySelector(string selector, int timeout = 30)
        {
            if (ApplicationType != ApplicationTypes.Browser)
            {
                throw new Exception("The FindAllWebComponentsBySelector command may only be used for Browser applications.");
            }
            return Browser.FindAllWebComponentsBySelector(selector, timeout);
        }

        /// <summary>
        /// The returned WindowCoordinates can give corner, edge and percentage points that click
        /// through the mouse they were built with.
        /// </summary>
        public WindowCoordinates GetBrowserViewPortBounds()
        {
            if (ApplicationType != ApplicationTypes.Browser)
            {
                throw new Exception("The GetBrowserViewPortBounds command  may only be used for Browser applications.");
            }
            return Browser.GetBrowserViewPortBounds();
        }

        /// <summary>
        /// MainWindow in ScriptBase also calls GetBrowserWindow for any non-Windows type, but
        /// without this check, so both routes reach the same Browser call for browser applications.
        /// </summary>
        public IWindow GetBrowserWindow()
        {
            if (ApplicationType != ApplicationTypes.Browser)
            {
                throw new Exception("The GetBrowserWindow command may only be used for Browser applications.");
            }
            return Browser.GetBrowserWindow();
        }
    }
}
