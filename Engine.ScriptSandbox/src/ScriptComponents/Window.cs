/*
 * Exposes a native window or control to scripts as an IWindow, and every operation goes through an
 * automation component built for its handle. The public constructor starts from a raw handle.
 * Controls found by search or listed as children are wrapped through the private constructor,
 * which reuses this window's helper, mouse, logger and factory. Most methods log their call and
 * then delegate, and the ones that change window state return this so calls can be chained. The
 * coordinate overloads of the click methods turn window-relative offsets into screen points using
 * the window's bounds.
 */
using System;
using System.Linq;
using System.Text;
using SeldaFen.Automation;
using SeldaFen.Automation.Win32;
using SeldaFen.Automation.Win32.Helpers;
using SeldaFen.Automation.Win32.WindowsAPI;
using SeldaFen.Engine.ScriptBase.Components;
using Microsoft.Extensions.Logging;
using ScriptRunner.OS.Win32.Extensions;
using Engine.ScriptSandbox.Factories;

namespace Engine.ScriptSandbox.ScriptComponents
{
    public class Window : IWindow
    {
        private readonly IComponentFactory _componentFactory;
        /// <summary>
        /// Kept for the process lookup; for child windows it is taken from the wrapped component.
        /// </summary>
        private readonly IntPtr _handle;
        private readonly ILogger _logger;
        private readonly IWindowHelper _windowHelper;
        private readonly IMouse _mouse;
        private readonly IAutomatableComponent _component;

        public Window(IntPtr handle,
            IComponentFactory componentFactory,
            IWindowHelper windowHelper,
            IMouse mouse,
            IKeyboard keyboard,
            ILogger logger
            )
        {
            _windowHelper = windowHelper ?? throw new ArgumentNullException(nameof(windowHelper));
            _mouse = mouse ?? throw new ArgumentNullException(nameof(mouse));
            // The keyboard is only handed to the automation component built below, so it is
            // checked here but not stored.
            if (keyboard == null)
            {
                throw new ArgumentNullException(nameof(keyboard));
            }
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _componentFactory = componentFactory ?? throw new ArgumentNullException(nameof(componentFactory));
            // A zero handle is rejected before the component is built around it.
            if (handle == IntPtr.Zero)
            {
                throw new ArgumentNullException(nameof(handle));
            }
            _component = new AutomatableComponent(mouse, keyboard, handle, false);
            _handle = handle;
        }

        /// <summary>
        /// Used for controls that already have an automation component; the handle is read from
        /// that component instead of being passed in.
        /// </summary>
        private Window(IWindowHelper windowHelper,
            IMouse mouse,
            ILogger logger,
            IAutomatableComponent component,
            IComponentFactory componentFactory)
        {
            _windowHelper = windowHelper ?? throw new ArgumentNullException(nameof(windowHelper));
            _mouse = mouse ?? throw new ArgumentNullException(nameof(mouse));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _component = component ?? throw new ArgumentNullException(nameof(component));
            _handle = component.WindowHandle;
            _componentFactory = componentFactory ?? throw new ArgumentNullException(nameof(componentFactory));
        }

        public IAutomatableComponent Component => _component;

        public IWindow Minimize()
        {
            _logger.LogInformation("Window.Minimize()");
            _component.Minimize();

            return this;
        }

        public IWindow Maximize()
        {
            _logger.LogInformation("Window.Maximize()");
            _component.Maximize();
            return this;
        }

        public IWindow Restore()
        {
            _logger.LogInformation("Window.Restore()");
            _component.Restore();
            return this;
        }

        public void Close()
        {
            // Unlike the other actions, this log line is written after the window has been closed.
            _component.Close();
            _logger.LogInformation("Window.Close()");
        }

        public IWindow Focus()
        {
            _logger.LogInformation("Window.Focus()");
            _component.Focus();
            return this;
        }

        public IWindow[] GetAllChildControls()
        {
            _logger.LogInformation("Window.GetAllChildControls()");
            // Each child component becomes its own Window that shares this instance's services.
            return _component.GetAllChildControls().Select(c => new Window(_windowHelper, _mouse, _logger, c, _componentFactory)).ToArray();
        }

        public IWindow FindControl(string className, string title, int timeoutInSeconds, bool searchRecursively, bool continueOnError)
        {
            _logger.LogInformation($"Window.FindControl(className:{className}, title:{title}, timeout:{timeoutInSeconds}, searchRecursively:{searchRecursively})");
            var result = _component.FindControl(className, title, timeoutInSeconds, searchRecursively, continueOnError);
            // A null from the search is passed on as null instead of being wrapped.
            if (result == null)
            {
                return null;
            }

            return new Window(_windowHelper, _mouse, _logger, result, _componentFactory);
        }

        public IWindow FindControlWithXPath(string xpath, int timeoutInSeconds, bool continueOnError)
        {
            _logger.LogInformation($"Window.FindControlWithXPath(xpath={xpath}, timeout={timeoutInSeconds})");
            var result = _component.FindControlWithXPath(xpath, timeoutInSeconds, continueOnError);
            if (result == null)
            {
                return null;
            }

            return new Window(_windowHelper, _mouse, _logger, result, _componentFactory);
        }

        public IProcess GetProcess()
        {
            _logger.LogInformation("Window.GetProcess()");
            // The process id is read from the window handle directly, not from the component.
            var processId = Windows.GetWindowProcessId(_handle);
            return _componentFactory.CreateProcess(processId);
        }

        public string GetTitle()
        {
            _logger.LogInformation("Window.GetTitle()");
            return _component.GetTitle();
        }

        public string GetClass()
        {
            _logger.LogInformation("Window.GetClass()");
            return _component.Class;
        }

        public WindowCoordinates GetBounds()
        {
            _logger.LogInformation($"Window.GetBounds()");
            var bounds = _component.GetWindowRectangle();
            // Left and Top are the screen position that the coordinate-based click methods add
            // their offsets to.
            return new WindowCoordinates(_mouse, bounds.Left, bounds.Top, bounds.Width, bounds.Height);
        }

        public Location PointAt(int xOffset, int yOffset)
        {
            _logger.LogInformation($"Window.PointAt({xOffset}, {yOffset})");
            var rect = _component.GetWindowRectangle();

            // Offsets are added in raw pixels, without the display scaling that the web
            // component's PointAt applies.
            return new Location(_mouse, rect.X + xOffset, rect.Y + yOffset);

        }

        public IWindow Type(string text, int cpm, bool hideInLogging)
        {
            // Only the log line is masked; the full text is still typed.
            var logText = hideInLogging ? "*********" : text;
            _logger.LogInformation($"Window.Type(text:{logText}, cpm:{cpm}, hideInLogging:{hideInLogging})");
            _component.Type(text, cpm, hideInLogging);
            return this;
        }

        public bool Click(bool continueOnError)
        {
            _logger.LogInformation($"Window.Click(continueOnError:{continueOnError})");
            return _component.Click(continueOnError);
        }

        public bool MoveMouseToCenter(bool continueOnError)
        {
            _logger.LogInformation($"Window.MoveMouseToCenter(continueOnError:{continueOnError})");
            return _component.MoveMouseToCenter(continueOnError);
        }

        public bool DoubleClick(double x, double y, bool continueOnError = false)
        {
            // Offsets are relative to the window's top-left corner: with bounds.Left 200 and x 15,
            // the double-click lands at screen x 215. This method logs only through GetBounds.
            var bounds = GetBounds();
            return _mouse.DoubleClick(bounds.Left + x, bounds.Top + y, continueOnError);
        }

        public bool RightClick(double x, double y, bool continueOnError = false)
        {
            var bounds = GetBounds();
            return _mouse.RightClick(bounds.Left + x, bounds.Top + y, continueOnError);
        }

        public bool Click(double x, double y, bool continueOnError = false)
        {
            // Same translation as DoubleClick, but the click goes through the shared mouse instead
            // of the component.
            var bounds = GetBounds();
            return _mouse.Click(bounds.Left + x, bounds.Top + y, continueOnError);
        }

        public bool DoubleClick(bool continueOnError)
        {
            _logger.LogInformation($"Window.DoubleClick(continueOnError:{continueOnError})");
            return _component.DoubleClick(continueOnError);
        }

        public bool RightClick(bool continueOnError)
        {
            _logger.LogInformation($"Window.RightClick(continueOnError:{continueOnError})");
            return _component.RightClick(continueOnError);
        }

        public IWindow DumpHierarchy(string filePath, bool refreshBeforeDump)
        {
            _logger.LogInformation($"Window.DumpHierarchy(filePath={filePath}, refreshBeforeDump={refreshBeforeDump})");
            // With refreshBeforeDump set, the component's cache is cleared before the tree is
            // walked.
            if (refreshBeforeDump)
            {
                _component.ClearCache();
            }

            // Any failure while walking the tree, resolving the path or writing the file is logged
            // as a warning and swallowed, so the method still returns this.
            try
            {
                var text = new StringBuilder();
                // The root line has no indent; its children start at two spaces.
                text.AppendLine(_component.ToString());
                AddChildrenToHierarchy(_component, text, 2);
                _logger.LogHeartbeat();
                var path = System.IO.Path.GetFullPath(filePath);
                // An existing file at that path is overwritten.
                System.IO.File.WriteAllText(path, text.ToString());
                _logger.LogInformation($"File {path} was written with window hierarchy.");
            }
            catch (Exception e)
            {
                _logger.LogWarning($"Unable to write hierarechy: {e.Message}");
            }

            return this;
        }

        private void AddChildrenToHierarchy(IAutomatableComponent component, StringBuilder text, int indent)
        {
            // Depth-first walk in which each level adds two spaces, so a grandchild of the root is
            // indented by four.
            foreach (var child in component.GetChildren())
            {
                text.AppendLine("".PadRight(indent) + child.ToString());
                AddChildrenToHierarchy(child, text, indent + 2);
            }
        }

        public override string ToString()
        {
            // Both parts go through the logging getters, so turning a window into text writes two
            // log lines.
            return $"{GetClass()} - {GetTitle()}";
        }
    }
}
