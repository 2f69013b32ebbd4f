/*
 * Describes an element found in a browser page: its tag, text and selector, its bounds, clicks,
 * typing, and searches for child elements by selector.
 */
namespace SeldaFen.Engine.ScriptBase.Components
{
    public interface IWebComponent
    {
        /// <summary>
        /// Returns the coordinates of the web component on the browser view port.
        /// </summary>
        WindowCoordinates GetBounds();

        /// <summary>
        /// PointAt returns a Location that carries its own click and move methods.
        /// </summary>
        Location PointAt(int xOffset, int yOffset);

        string Tag { get; }

        string Text { get; }

        string CssSelector { get; }
        
        void Type(string text, int cpm = 300, bool hideInLogging = true);

        bool Click(bool continueOnError = false);

        bool Click(double x, double y, bool continueOnError = false);

        IWebComponent FindChildBySelector(string selector, int timeout = 30, bool continueOnError = false);
        IWebComponent[] FindAllChildrenBySelector(string selector, int timeout = 30);
    }
}
