/*
 * Wraps a native window or control handle as a script IWindow. Nearly every operation is delegated
 * to an AutomatableComponent built over that handle, and most calls are logged. Child controls
 * found through the component are wrapped in new Window instances by a private constructor that
 * reuses the found component. That way the whole tree shares the same helper, mouse, logger and
 * factory. Fluent actions return this for chaining, click and mouse methods return the component's
 * boolean result, and GetProcess turns the window's owning process id into an IProcess through the
 * factory.
 */
using SeldaFen.Automation.Win32;
using SeldaFen.Automation.Win32.Helpers;
using ScriptRunner.Runner.Factories;
using System;
using System.Linq;
using SeldaFen.Engine.ScriptBase.Components;

namespace ScriptRunner.Runner.ScriptComponents
{
    public class Window : IWindow
    {
        private readonly IComponentFactory _componentFactory;
        private readonly IntPtr _handle;
        private readonly ScriptRunner.Logging.Interfaces.ILogger _logger;
        private readonly IWindowHelper _windowHelper;
        private readonly IMouse _mouse;
        /// <summary>
        /// Every window action goes through this component. The public constructor builds it from
        /// the handle, and the private one receives it ready-made.
        /// </summary>
        private readonly IAutomatableComponent _component;

        /// <summary>
        /// Null dependencies and a zero handle are all rejected with ArgumentNullException. The
        /// keyboard is only handed to the component and is not stored.
        /// </summary>
        public Window(IntPtr handle, IComponentFactory componentFactory, IWindowHelper windowHelper, IMouse mouse, IKeyboard keyboard, ScriptRunner.Logging.Interfaces.ILogger logger)
        {
            if (windowHelper == null)
                throw new ArgumentNullException(nameof(windowHelper)); 
            if (mouse == null)
                throw new ArgumentNullException(nameof(mouse)); 
            if (keyboard == null)
                throw new ArgumentNullException(nameof(keyboard)); 
            if (logger == null)
                throw new ArgumentNullException(nameof(logger)); 
            if (componentFactory == null)
                throw new ArgumentNullException(nameof(componentFactory));
            if (handle == IntPtr.Zero)
                throw new ArgumentNullException(nameof(handle));

            _component = new AutomatableComponent(mouse, keyboard, handle, false);
            _windowHelper = windowHelper;
            _mouse = mouse;
            _logger = logger;
            _handle = handle;
            _componentFactory = componentFactory;
        }

        /// <summary>
        /// Used for controls returned by the component. The handle is read from
        /// component.WindowHandle, so there is no zero-handle check here.
        /// </summary>
        private Window(IWindowHelper windowHelper, IMouse mouse, ScriptRunner.Logging.Interfaces.ILogger logger, IAutomatableComponent component, IComponentFactory componentFactory)
        {
            if (windowHelper == null)
                throw new ArgumentNullException(nameof(windowHelper)); 
            if (mouse == null)
                throw new ArgumentNullException(nameof(mouse)); 
            if (logger == null)
                throw new ArgumentNullException(nameof(logger));
            if (component == null)
                throw new ArgumentNullException(nameof(component));
            if (componentFactory == null)
                throw new ArgumentNullException(nameof(componentFactory));

            _component = component;
            _windowHelper = windowHelper;
            _mouse = mouse;
            _logger = logger;
            _handle = component.WindowHandle;
            _componentFactory = componentFactory;
        }

        public IWindow Minimize()
        {
            _logger.Log("Window.Minimize()");
            _component.Minimize();
            return this;
        }

        public IWindow Maximize()
        {
            _logger.Log("Window.Maximize()");
            _component.Maximize();
            return this;
        }

        public IWindow Restore()
        {
            _logger.Log("Window.Restore()");
            _component.Restore();
            return this;
        }

        /// <summary>
        /// Unlike the other actions, the log line is written after the call. It only appears if the
        /// component's Close returns without throwing.
        /// </summary>
        public void Close()
        {
            _component.Close();
            _logger.Log("Window.Close()");
        }

        public IWindow Focus()
        {
            _logger.Log("Window.Focus()");
            _component.Focus();
            return this;
        }

        /// <summary>
        /// Each child component becomes a new Window sharing this window's dependencies. ToArray
        /// performs the wrapping once, at call time.
        /// </summary>
        public IWindow[] GetAllChildControls()
        {
            _logger.Log($"Window.GetAllChildControls()");

            return _component.GetAllChildControls()
                .Select(c => new Window(_windowHelper, _mouse, _logger, c, _componentFactory))
                .ToArray();
        }

        /// <summary>
        /// A null component is returned as null rather than wrapped. continueOnError is passed
        /// through but not included in the log line.
        /// </summary>
        public IWindow FindControl(string className, string title, int timeoutInSeconds, bool searchRecursively, bool continueOnError)
        {
            _logger.Log($"Window.FindControl(className:{className}, title:{title}, timeout:{timeoutInSeconds}, searchRecursively:{searchRecursively})");

            var component = _component.FindControl(className, title, timeoutInSeconds, searchRecursively, continueOnError);
            if (component == null)
                return null;

            return new Window(_windowHelper, _mouse, _logger, component, _componentFactory);
        }

        public IWindow FindControlWithXPath(string xpath, int timeoutInSeconds, bool continueOnError)
        {
            _logger.Log($"Window.FindControlWithXPath(xpath={xpath}, timeout={timeoutInSeconds})");

            // As with FindControl, a null from the component becomes null rather than a Window
            // around nothing.
            var component = _component.FindControlWithXPath(xpath, timeoutInSeconds, continueOnError);
            if (component == null)
                return null;

            return new Window(_windowHelper, _mouse, _logger, component, _componentFactory);
        }

        public IProcess GetProcess()
        {
            _logger.Log("Window.GetProcess()");
            // Reads the owning process id from the raw handle through the Win32 API helper, then
            // asks the factory to attach to that process.
            var processId = SeldaFen.Automation.Win32.WindowsAPI.Windows.GetWindowProcessId(_handle);
            return _componentFactory.CreateProcess(processId);
        }

        public string GetTitle()
        {
            _logger.Log("Window.GetTitle()");
            return _component.GetTitle();
        }

        public string GetClass()
        {
            _logger.Log("Window.GetClass()");
            return _component.Class;
        }

        public WindowCoordinates GetBounds()
        {
            _logger.Log("Window.GetBounds()");
            var bounds = _component.GetWindowRectangle();
            // Returns the coordinates together with the shared mouse, so callers can act on the
            // bounds directly.
            return new WindowCoordinates(_mouse, bounds.Left, bounds.Top, bounds.Width, bounds.Height);
        }

        public Location PointAt(int xOffset, int yOffset)
        {
            _logger.Log($"Window.PointAt({xOffset}, {yOffset})");
            // Offsets are relative to the window's top-left corner. For a window at X=100, Y=50,
            // PointAt(10, 20) yields Location(110, 70).
            var bounds = _component.GetWindowRectangle();
            return new Location(_mouse, bounds.X + xOffset, bounds.Y + yOffset);
        }

        public IWindow Type(string text, int cpm, bool hideInLogging)
        {
            // When hideInLogging is true, the log shows asterisks. The real text and the flag
            // still go to the component.
            var textToLog = hideInLogging ? $"*********" : text;
            _logger.Log($"Window.Type(text:{textToLog}, cpm:{cpm}, hideInLogging:{hideInLogging})");
            _component.Type(text, cpm, hideInLogging);
            return this;
        }

        public bool Click(bool continueOnError)
        {
            _logger.Log($"Window.Click(continueOnError:{continueOnError})");
            return _component.Click(continueOnError);
        }

        /// <summary>
        /// Clicks at an offset from the window's top-left corner.
        /// </summary>
        public bool Click(double x, double y, bool continueOnError = false)
        {
            // Adds the offset to the bounds, so Left 200 plus x 15 gives screen x 215. Only
            // GetBounds logs here; this method writes no log line of its own.
            var bounds = GetBounds();
            return _mouse.Click(bounds.Left + x, bounds.Top + y, continueOnError);
        }

        public bool DoubleClick(double x, double y, bool continueOnError = false)
        {
            var bounds = GetBounds();
            // Uses the same offset arithmetic as Click(x, y), then double-clicks at the resulting
            // screen point.
            return _mouse.DoubleClick(bounds.Left + x, bounds.Top + y, continueOnError);
        }

        public bool RightClick(double x, double y, bool continueOnError = false)
        {
            var bounds = GetBounds();
            // Uses the same offset arithmetic as Click(x, y), then right-clicks at that point.
            return _mouse.RightClick(bounds.Left + x, bounds.Top + y, continueOnError);
        }

        public bool MoveMouseToCenter(bool continueOnError)
        {
            _logger.Log($"Window.MoveMouseToCenter(continueOnError:{continueOnError})");
            return _component.MoveMouseToCenter(continueOnError);
        }

        public bool DoubleClick(bool continueOnError)
        {
            _logger.Log($"Window.DoubleClick(continueOnError:{continueOnError})");
            return _component.DoubleClick(continueOnError);
        }

        public bool RightClick(bool continueOnError)
        {
            _logger.Log($"Window.RightClick(continueOnError:{continueOnError})");
            return _component.RightClick(continueOnError);
        }

        public IWindow DumpHierarchy(string filePath, bool refreshBeforeDump)
        {
            _logger.Log($"Window.DumpHierarchy(filePath={filePath}, refreshBeforeDump={refreshBeforeDump})");
            // Clearing the component's cache makes the dump read the tree afresh instead of
            // reusing earlier results.
            if (refreshBeforeDump)
                _component.ClearCache();

            // Any exception while building or writing is caught and logged as a normal message.
            // The method still returns this, so a failed dump does not break a chained call.
            try
            {
                var text = new System.Text.StringBuilder();

                text.AppendLine(_component.ToString());
                // Children start two spaces in from the root line, and each deeper level adds two
                // more.
                AddChildrenToHierarchy(_component, text, 2);

                // Might take a long time to dump lots of controls, so log heartbeat to prevent scriptguard from killing
                _logger.LogHeartbeat();

                // A relative filePath is resolved against the current directory, and the resolved
                // path is what gets logged.
                var fullPath = System.IO.Path.GetFullPath(filePath);
                System.IO.File.WriteAllText(fullPath, text.ToString());

                _logger.Log($"File {fullPath} was written with window hierarchy.", ScriptRunner.Logging.Interfaces.LogLevels.Important);
            }
            catch (Exception e)
            {
                _logger.Log($"Unable to write hierarechy: " + e.Message);
            }

            return this;
        }

        /// <summary>
        /// Walks the tree depth-first and recursively. For a root with child A, and A with child B,
        /// the lines are root, "  A", "    B".
        /// </summary>
        private void AddChildrenToHierarchy(IAutomatableComponent component, System.Text.StringBuilder text, int indent)
        {
            foreach (var child in component.GetChildren())
            {
                text.AppendLine("".PadRight(indent) + child.ToString());
                this.AddChildrenToHierarchy(child, text, indent + 2);
            }
        }

        /// <summary>
        /// Calls GetClass and GetTitle, so turning a Window into a string writes two log lines.
        /// </summary>
        public override string ToString()
        {
            var Classname = GetClass();
            var title = GetTitle();

            return Classname + " - " + title;
        }
    }
}
