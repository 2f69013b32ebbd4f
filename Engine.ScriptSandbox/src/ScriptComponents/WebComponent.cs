/*
 * Adapts a located web element from the automation library to the script-facing IWebComponent
 * interface. Each action first writes a log line naming the call and its arguments, then delegates
 * to the wrapped element. Because the log comes first, a logger that throws stops the action
 * before it reaches the page. Elements found beneath this one are wrapped back into script
 * components through the component factory, and the shared mouse is passed into every Location and
 * WindowCoordinates this class returns.
 */
using System;
using System.Linq;
using Engine.ScriptSandbox.Factories;
using SeldaFen.Automation;
using SeldaFen.Engine.ScriptBase.Components;
using Microsoft.Extensions.Logging;

namespace Engine.ScriptSandbox.ScriptComponents
{
    public class WebComponent : IWebComponent
    {
        private readonly SeldaFen.Automation.Win32.Web.IWebComponent _webComponentInstance;
        private readonly IComponentFactory _componentFactory;
        private readonly IMouse _mouse;
        private readonly IKeyboard _keyboard;
        private readonly ILogger _logger;

        public WebComponent(SeldaFen.Automation.Win32.Web.IWebComponent webComponentInstance, IComponentFactory componentFactory, IMouse mouse, IKeyboard keyboard, ILogger logger)
        {
            _webComponentInstance = webComponentInstance ?? throw new ArgumentNullException(nameof(webComponentInstance));
            _componentFactory = componentFactory ?? throw new ArgumentNullException(nameof(componentFactory));
            _mouse = mouse ?? throw new ArgumentNullException(nameof(mouse));
            _keyboard = keyboard ?? throw new ArgumentNullException(nameof(keyboard));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public string GetXPath()
        {
            _logger.LogInformation("GetXPath");
            return _webComponentInstance.GetXPath();
        }

        public WindowCoordinates GetBounds()
        {
            _logger.LogInformation("GetBounds");
            var bounds = _webComponentInstance.GetWindowRectangle();
            // Unlike PointAt, the rectangle is returned as it is, with no display scaling applied.
            return new WindowCoordinates(_mouse, bounds.X, bounds.Y, bounds.Width, bounds.Height);
        }

        public Location PointAt(int xOffset, int yOffset)
        {

            _logger.LogInformation($"Window.PointAt({xOffset}, {yOffset})");
            var rect = _webComponentInstance.GetWindowRectangle();

            // Offsets are multiplied by the display scaling before they are added to the element's
            // rectangle: with rect.X 100, xOffset 10 and a scaling of 1.5, the point lands at x
            // 115.
            return new Location(_mouse, rect.X + (xOffset * SeldaFen.Automation.Win32.Web.DisplayInfo.DisplayScaling), rect.Y + (yOffset * SeldaFen.Automation.Win32.Web.DisplayInfo.DisplayScaling));
        }

        public void Type(string text, int cpm = 300, bool hideInLogging = true)
        {
            // Only the log line is masked; the real text and the flag still go to the underlying
            // Type.
            var displayText = hideInLogging ? "******" : text;
            _logger.LogInformation($"Type(\"{displayText}\", {cpm}, {hideInLogging});");
            _webComponentInstance.Type(text, cpm, hideInLogging);
        }

        public bool Click(bool continueOnError = false)
        {
            _logger.LogInformation("Click");
            return _webComponentInstance.Click(continueOnError);
        }

        public bool Click(double x, double y, bool continueOnError = false)
        {
            _logger.LogInformation($"Click({x}, {y}, {continueOnError})");
            // The coordinates are narrowed from double to float to fit PointF.
            return _webComponentInstance.Click(continueOnError, new System.Drawing.PointF((float)x, (float)y));
        }

        public IWebComponent FindChildBySelector(string selector, int timeout = 30, bool continueOnError = false)
        {
            _logger.LogInformation($"FindWebComponentBySelector(\"{selector}\", {timeout}, {continueOnError});");

            // The single-child lookup uses the all-children search so it can tell no match apart
            // from several matches.
            var element = _webComponentInstance.FindAllChildrenBySelector(selector, timeout);

            // Exactly one match is required. Zero or more than one returns null when
            // continueOnError is set and throws otherwise, so a non-null result is always the
            // single match.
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
        public IWebComponent[] FindAllChildrenBySelector(string selector, int timeout = 30)
        {
            _logger.LogInformation($"FindAllChildrenBySelector(\"{selector}\", {timeout});");

            var elements = _webComponentInstance.FindAllChildrenBySelector(selector, timeout);
            // Each raw element is wrapped separately, so a search with no match gives an empty
            // array.
            return elements.Select(el => _componentFactory.CreateWebComponent(el)).ToArray();
        }

        /// <summary>
        /// These properties read straight through to the wrapped element and, unlike the methods,
        /// write nothing to the log.
        /// </summary>
        public string Tag
        {
            get { return _webComponentInstance.Tag; }
        }

        public string Text
        {
            get { return _webComponentInstance.Text; }
        }

        public string CssSelector
        {
            get { return _webComponentInstance.CssSelector; }
        }
    }
}
