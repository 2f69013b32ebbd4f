using ApplicationXRay.Helpers;
using SeldaFen.Automation.Win32;
using SeldaFen.Automation.Win32.Web;

namespace ApplicationXRay.Actions
{
    /// <summary>
    /// What an action works on: a window's object, or a browser's element, and the text the user gave. A missing
    /// window, control, browser or element is left null; each action checks what it needs.
    /// </summary>
    public class ActionContext
    {
        public ActionContext(ApplicationWindow window, IAutomatableComponent control, string text)
        {
            Window = window;
            Control = control;
            Text = text;
        }

        public ActionContext(IWebBrowser browser, IWebComponent webComponent, string text)
        {
            Browser = browser;
            WebComponent = webComponent;
            Text = text;
        }

        public ApplicationWindow Window { get; }

        public IAutomatableComponent Control { get; }

        public IWebBrowser Browser { get; }

        public IWebComponent WebComponent { get; }

        public string Text { get; }

        /// <summary>
        /// Whether a click is written with the point clicked (the mouse's place) inside the object.
        /// </summary>
        public bool IncludeCoordinates { get; set; }
    }
}
