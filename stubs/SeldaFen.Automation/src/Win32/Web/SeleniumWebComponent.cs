// Stand-in for the library's page element: a Selenium element, placed on the screen through the
// browser's view port.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using OpenQA.Selenium;
using OpenQA.Selenium.Interactions;

namespace SeldaFen.Automation.Win32.Web
{
    public class SeleniumWebComponent : IWebComponent
    {
        private const string XPathScript =
            "var e = arguments[0], path = '';" +
            "for (; e && e.nodeType === 1; e = e.parentNode) {" +
            " var i = 1; for (var s = e.previousElementSibling; s; s = s.previousElementSibling) { if (s.tagName === e.tagName) i++; }" +
            " path = '/' + e.tagName.toLowerCase() + '[' + i + ']' + path; }" +
            "return path;";

        private readonly IWebDriver _driver;
        private readonly IWebElement _element;
        private readonly IWebBrowser _browser;

        public SeleniumWebComponent(IWebDriver driver, IWebElement element, string cssSelector, IWebBrowser browser)
        {
            _driver = driver ?? throw new ArgumentNullException(nameof(driver));
            _element = element ?? throw new ArgumentNullException(nameof(element));
            _browser = browser ?? throw new ArgumentNullException(nameof(browser));
            CssSelector = cssSelector;
        }

        public string Tag => _element.TagName;

        public string Text => _element.Text;

        /// <summary>
        /// The selector that found this element, after its parents' selectors.
        /// </summary>
        public string CssSelector { get; }

        public string GetXPath()
        {
            return (string)((IJavaScriptExecutor)_driver).ExecuteScript(XPathScript, _element);
        }

        public WindowBounds GetWindowRectangle()
        {
            var viewPort = _browser.ViewPortBounds();
            var values = ((ReadOnlyCollection<object>)((IJavaScriptExecutor)_driver).ExecuteScript(
                "var b = arguments[0].getBoundingClientRect(), r = window.devicePixelRatio; return [b.left * r, b.top * r, b.width * r, b.height * r];", _element))
                .Select(value => (int)Math.Round(Convert.ToDouble(value)))
                .ToArray();

            return new WindowBounds(viewPort.X + values[0], viewPort.Y + values[1], values[2], values[3]);
        }

        /// <summary>
        /// Sends the text one character at a time, at <paramref name="cpm"/> characters per minute.
        /// </summary>
        public void Type(string text, int cpm, bool hideInLogging)
        {
            foreach (var character in text)
            {
                _element.SendKeys(character.ToString());
                Thread.Sleep(cpm > 0 ? 60000 / cpm : 0);
            }
        }

        public bool Click(bool continueOnError)
        {
            try
            {
                _element.Click();
                return true;
            }
            catch (WebDriverException) when (continueOnError)
            {
                return false;
            }
        }

        public bool Click(bool continueOnError, PointF offset)
        {
            try
            {
                var size = _element.Size;
                new Actions(_driver)
                    .MoveToElement(_element, (int)offset.X - size.Width / 2, (int)offset.Y - size.Height / 2)
                    .Click()
                    .Perform();
                return true;
            }
            catch (WebDriverException) when (continueOnError)
            {
                return false;
            }
        }

        /// <summary>
        /// Two components are the same when they stand for the same element of the page.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is SeleniumWebComponent other && other._element.Equals(_element);
        }

        public override int GetHashCode()
        {
            return _element.GetHashCode();
        }

        public IWebComponent[] FindAllChildrenBySelector(string selector, int timeoutInSeconds)
        {
            return WebBrowserBase.WaitForElements(() => _element.FindElements(By.CssSelector(selector)), timeoutInSeconds)
                .Select(element => (IWebComponent)new SeleniumWebComponent(_driver, element, CssSelector + " " + selector, _browser))
                .ToArray();
        }
    }
}
