// Stand-in for the library's page element (a Selenium element), as the sandbox calls it.
using System.Drawing;

namespace SeldaFen.Automation.Win32.Web
{
    public interface IWebComponent
    {
        string Tag { get; }

        string Text { get; }

        string CssSelector { get; }

        string GetXPath();

        /// <summary>
        /// The element's area on the screen, in screen pixels.
        /// </summary>
        Win32.WindowBounds GetWindowRectangle();

        void Type(string text, int cpm, bool hideInLogging);

        bool Click(bool continueOnError);

        /// <summary>
        /// Clicks at <paramref name="offset"/> from the element's top left corner, in layout pixels.
        /// </summary>
        bool Click(bool continueOnError, PointF offset);

        IWebComponent[] FindAllChildrenBySelector(string selector, int timeoutInSeconds);
    }
}
