/*
 * Runs a floating inspector window that lets a user point at another desktop application's
 * windows, or at elements inside a driven web browser, and outline what is under the cursor. The
 * chosen action is then turned into a code snippet, which can be run or copied. A polling thread
 * started in the constructor reads the cursor every 50 ms and, while aiming, calls the marking
 * methods. These update the shared fields _currentWindow, _currentControl and _currentWebComponent
 * and push marker and text updates onto the UI thread. Global mouse and keyboard hooks drive an
 * interaction mode that replays clicks and typing on the target and appends matching statements,
 * with waits, to a recorded script. The selected tab decides which branch, Win32 or web, nearly
 * every method takes.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ApplicationXRay.Actions;
using ApplicationXRay.Actions.Web;
using ApplicationXRay.Actions.Win32;
using ApplicationXRay.Controls.ProcessListView;
using ApplicationXRay.Extensions;
using ApplicationXRay.Forms;
using ApplicationXRay.Helpers;
using ApplicationXRay.UserInputHooks;
using SeldaFen.Automation;
using SeldaFen.Automation.Input;
using SeldaFen.Automation.Win32;
using SeldaFen.Automation.Win32.Helpers;
using SeldaFen.Automation.Win32.Web;
using SeldaFen.Engine.ScriptBase.Components;
using PInvoke;
using Engine.ScriptSandbox.Factories;
using Engine.ScriptSandbox.Logging;
using Engine.ScriptSandbox.Selenium;
using Engine.ScriptSandbox.Services;
using Engine.ScriptSandbox.ScriptComponents;
using ScriptRunner.OS.Win32.Process;
using Window = Engine.ScriptSandbox.ScriptComponents.Window;
using IWebBrowser = SeldaFen.Automation.Win32.Web.IWebBrowser;
using IWebComponent = SeldaFen.Automation.Win32.Web.IWebComponent;
using Keyboard = SeldaFen.Automation.Input.Keyboard;
using Mouse = SeldaFen.Automation.Input.Mouse;
using Microsoft.Extensions.Logging;
using System.Drawing;


namespace ApplicationXRay
{
    public partial class Main : Form
    {
        /// <summary>
        /// Tooltip texts for the aim button; the one currently set tells the user whether the next
        /// aim picks an application window, an object inside an attached application, or a web
        /// element.
        /// </summary>
        private const string LocateAppByWindow = "Locate an application by its window";
        private const string LocateObjectInWindow = "Locate an object in the application window";
        private const string LocateWebObjectInWindow = "Locate an object in the browser window";
        /// <summary>
        /// Placeholder used when an action needs text but no input dialog is shown;
        /// ExecuteCurrentCode swaps it for the real typed text before storing a snippet.
        /// </summary>
        private const string DefaultInputText = "Hello, World!";

        /// <summary>
        /// True while the aim button is armed; the polling thread marks objects under the cursor
        /// only while this is set.
        /// </summary>
        private bool _aimingWindow = false;
        /// <summary>
        /// Set just before the form ends or releases the application itself, so Process_Exited does
        /// not report that exit as unexpected; cleared again once an application is attached or
        /// started.
        /// </summary>
        private bool _expectingProcessExit;
        /// <summary>
        /// Application attached to or started from the Win32 tab; while it is null, aiming picks a
        /// top-level window instead of an object inside one.
        /// </summary>
        private Engine.ScriptSandbox.ScriptComponents.Application _currentApplication;
        private System.Diagnostics.Process _currentApplicationProcess;
        /// <summary>
        /// Windows returned by ProcessWindowLoader for the current process id (null id when nothing
        /// is attached), given the form's own handles; refreshed about once a second by the polling
        /// thread and in StartAiming, and used for every cursor hit test.
        /// </summary>
        private ApplicationWindow[] _currentApplicationDialogs;
        private Window _currentWindow;
        /// <summary>
        /// Win32 object under the cursor; a search that finds nothing keeps the previous value, so
        /// it changes only on a new match or an explicit clear.
        /// </summary>
        private IAutomatableComponent _currentControl;

        private IWebBrowser _webBrowser = null;
        private IWebComponent _currentWebComponent = null;

        private readonly IWindowHelper _windowHelper;
        private readonly IMouse _mouse;
        private readonly IKeyboard _keyboard;
        /// <summary>
        /// One marker outlines the current window or browser viewport, the other the current
        /// object; both are created once in the constructor, so later code only moves, highlights
        /// or hides them.
        /// </summary>
        private readonly Marker _windowMarker = new Marker(Marker.MarkerType.Window);
        private readonly Marker _objectMarker = new Marker(Marker.MarkerType.Component);

        /// <summary>
        /// Exit condition of the polling loop; set in Main_FormClosing.
        /// </summary>
        private bool _windowIsClosing = false;

        /// <summary>
        /// Script built in interaction mode: each replayed click or typed text adds an optional
        /// Wait line and the action's code. It is cleared when recording starts and shown when
        /// recording stops.
        /// </summary>
        private readonly StringBuilder _recordedScript = new StringBuilder();
        /// <summary>
        /// Handles of this form and its two markers, filled in Main_Load once the handles exist and
        /// passed to the window loader; empty before that.
        /// </summary>
        private IntPtr[] _internalWindowHandles = Array.Empty<IntPtr>();

        private readonly IComponentFactory _componentFactory;
        /// <summary>
        /// Measures the time between recorded actions so that AddWaitTimeToScript can insert a
        /// matching Wait; reset whenever recording is toggled.
        /// </summary>
        private readonly Stopwatch _actionStopwatch = new Stopwatch();
        /// <summary>
        /// Object under the cursor at the last left-button press. A click counts only if the
        /// release happens over the same object, and the markers are highlighted while the cursor
        /// stays on it.
        /// </summary>
        private object _mousePressedDownAtComponent;

        private const string StopInteraction = "STOP INTERACTION";
        private const string StartInteraction = "START INTERACTION";

        /// <summary>
        /// Accumulates executed snippets while the copy-execute checkbox is checked; toggling the
        /// checkbox either way empties it.
        /// </summary>
        private readonly StringBuilder _script = new StringBuilder();
        /// <summary>
        /// Set while the form itself runs an action or collects typed input, so the hooks and the
        /// polling thread leave alone the input the form produces and the input aimed at its own
        /// dialogs.
        /// </summary>
        private bool _captureUserInputForInternalUse = false;
        private Thread _startApplicationThread;
        /// <summary>
        /// Checked by the start thread on failure, so a cancelled start shows no error box.
        /// </summary>
        private bool _startIsCancelled;
        /// <summary>
        /// Tab mode cached as a field so the polling thread can read it without touching the tab
        /// control; updated in applicationTypeTab_SelectedIndexChanged.
        /// </summary>
        private bool _isWin32TabActive = true;

        /// <summary>
        /// Builds the input devices, helpers and component factory with dummy services before
        /// anything uses them, then lists the Win32 actions, hides both markers and removes the
        /// browser tab if no browser type could be listed. The polling thread starts only after the
        /// markers exist, because its loop marks through them. Hook handlers are subscribed here;
        /// the shown code starts the hooks only in StartAiming and StartScriptRecording. The final
        /// Scale applies the display scaling factor to the whole layout.
        /// </summary>
        public Main()
        {
            InitializeComponent();
            _keyboard = new Keyboard();
            _mouse = new Mouse();
            _windowHelper = new WindowHelper(_mouse, _keyboard);
            ProcessWindowLoader.InitializeProcessWindowLoader(_mouse, _keyboard);
            Win32ActionRegistry.InitializeActionRegistry(_mouse, _keyboard);
            WebActionRegistry.InitializeActionRegistry(_mouse, _keyboard);

            // A second WindowHelper for the factory chain, separate from _windowHelper, which the
            // browser wrappers receive.
            var windowHelper = new WindowHelper(_mouse, _keyboard);
            var logger = new Logger(ApplicationDependencies.DummyResultsReportingService.Instance);
            var processRegistry =
                new Engine.ScriptSandbox.Services.ProcessRegistry(ApplicationDependencies.DummyResultsReportingService.Instance, logger);
            var processFactory = new ProcessFactory(windowHelper, processRegistry, logger);
            _componentFactory = new ComponentFactory(processFactory, processRegistry, windowHelper, _mouse, _keyboard,
                ApplicationDependencies.DummyTimerRegistry.Instance,
                ApplicationDependencies.DummyFileSystemWrapper.Instance,
                ApplicationDependencies.DummyRegistryWrapper.Instance,
                ApplicationDependencies.DummyResultsReportingService.Instance,
                logger);

            // Setting index 0 raises SelectedIndexChanged, which was wired in InitializeComponent,
            // so the first action's snippet appears at once.
            ActionSelector.Items.AddRange(Win32ActionRegistry.Actions);
            ActionSelector.SelectedIndex = 0;

            // Show(this) passes this form as owner, and Unmark right after leaves each marker
            // hidden until something is marked.
            _windowMarker.Show(this);
            _windowMarker.Unmark();
            _objectMarker.Show(this);
            _objectMarker.Unmark();

            // Each add is guarded, so a failing entry is skipped; with no entries left the browser
            // tab is removed and only Win32 mode remains.
            AddBrowserToBrowserSelector(BrowserTypes.Chrome);
            AddBrowserToBrowserSelector(BrowserTypes.IE64);
            AddBrowserToBrowserSelector(BrowserTypes.Edge);
            if (browserSelector.Items.Count > 0)
            {
                browserSelector.SelectedIndex = 0;
            }
            else
            {
                applicationTypeTab.TabPages.Remove(browserTab);
            }


            // A default foreground thread, so it keeps running until _windowIsClosing lets its
            // loop end.
            Thread t = new Thread(StartWindowMarking);
            t.Start();

            TopMost = true;
            SelectedWindowAimButton.FlatAppearance.BorderColor = Color.Orange;

            toolTip1.SetToolTip(SelectedWindowAimButton, LocateAppByWindow);

            MouseHook.MouseAction += MouseHook_MouseAction;
            KeyboardHook.KeyDown += KeyboardHook_KeyDown;
            KeyboardHook.KeyUp += KeyboardHook_KeyUp;

            // Writing false puts the START INTERACTION caption on the button, which is where the
            // mode is stored.
            IsInteractionActive = false;
            StartInteractionButton.Enabled = false;
            this.Scale(new SizeF(DisplayInfo.DisplayScaling,DisplayInfo.DisplayScaling));
        }

        /// <summary>
        /// Any exception while adding the entry is swallowed, leaving that browser out of the list.
        /// </summary>
        private void AddBrowserToBrowserSelector(BrowserTypes browserType)
        {
            try
            {
                browserSelector.Items.Add(browserType);
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Bounds of the current object for the active mode, or null when there is none; the mouse
        /// hook tests clicks against it.
        /// </summary>
        private WindowBounds CurrentComponentBounds => _isWin32TabActive
            ? _currentControl?.GetWindowRectangle()
            : _currentWebComponent?.GetWindowRectangle();

        /// <summary>
        /// Boxed to object so that press and release comparisons work the same way for either mode.
        /// </summary>
        private object CurrentObject => _isWin32TabActive ? (object) _currentControl : (object) _currentWebComponent;
        /// <summary>
        /// The mode lives in the button caption itself: reading compares the text with
        /// StopInteraction, writing swaps the caption.
        /// </summary>
        private bool IsInteractionActive
        {
            get => StartInteractionButton.Text == StopInteraction;
            set => StartInteractionButton.Text = value ? StopInteraction : StartInteraction;
        }

        /// <summary>
        /// In Win32 mode, true when any window in _currentApplicationDialogs contains the point; a
        /// null array gives false, and Aggregate tests every rectangle. In web mode, true only when
        /// a browser exists and its viewport contains the point, with a null viewport counting as
        /// false.
        /// </summary>
        private bool PointIsOverCurrentWindow(int x, int y)
        {
            if (_isWin32TabActive)
            {
                return _currentApplicationDialogs != null
                       && _currentApplicationDialogs.Select(w => w.Component.GetWindowRectangle().Contains(x, y))
                           .Aggregate(false, (a, b) => a || b);
            }
           
            return IsWebTabActive && _webBrowser != null &&
                   _webBrowser.ViewPortBounds()?.Contains(x,y) == true;
        }

        /// <summary>
        /// Polling loop on its own thread, ticking every 50 ms after a two-second start delay.
        /// While aiming with the cursor outside this form, the first tick with an unchanged
        /// position starts the hover stopwatch; a later unchanged tick reading over 30 ms marks the
        /// object under the cursor once, and any movement re-arms this. Separately, in Win32 mode,
        /// every 20th tick (about once a second, starting with the first) refreshes the window
        /// cache and the list of open windows.
        /// </summary>
        private void StartWindowMarking()
        {
            Point oldPoint = Cursor.Position;
            Stopwatch hoverStopwatch = new Stopwatch();
            bool alreadyRefreshed = false;
            int counter = 0;
            Thread.Sleep(2000);

            while (!_windowIsClosing)
            {
                Point newPoint = Cursor.Position;

                if (_aimingWindow && !_captureUserInputForInternalUse)
                {

                    //Start aiming
                    if (!Bounds.Contains(Cursor.Position) && !_captureUserInputForInternalUse)
                    {
                        if (newPoint == oldPoint)
                        {
                            if (!hoverStopwatch.IsRunning)
                            {
                                hoverStopwatch.Start();
                            }
                            else if (!alreadyRefreshed && hoverStopwatch.ElapsedMilliseconds > 30)
                            {
                                // Mouse has been standing still
                                MarkObjectAtPoint(newPoint);
                                alreadyRefreshed = true;
                            }
                        }
                        else
                        {
                            alreadyRefreshed = false;
                            oldPoint = newPoint;
                            hoverStopwatch.Stop();
                        }
                    }
                }

                if (counter++ % 20 == 0 && _isWin32TabActive)
                {
                    // Clear component cache each second
                    _currentWindow?.Component?.ClearCache();
                    // Reloading picks up dialogs opened since the last pass so they become
                    // hit-testable; with nothing attached the process id passed is null.
                    _currentApplicationDialogs = ProcessWindowLoader.GetOpenWindows(
                        _currentApplication?.ApplicationProcess?.ProcessId, _internalWindowHandles);
                }

                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Runs on the polling thread. Marker rectangles are read first (null when hidden) to
        /// detect whether the target moved. In Win32 mode it searches inside the attached
        /// application, or, with none attached, picks the window under the cursor. In web mode it
        /// asks the browser for the element only inside the viewport, so the last element stays
        /// current outside it. A change triggers a full redraw on the UI thread; otherwise only the
        /// coordinates are refreshed.
        /// </summary>
        private void MarkObjectAtPoint(Point newPoint)
        {
            int x = newPoint.X, y = newPoint.Y;
            var currentControlRect =
                _objectMarker.Visible ? _objectMarker.GetWindowBounds() : null;
            var currentWindowRect = _windowMarker.Visible ? _windowMarker.GetWindowBounds() : null;

            bool appObjectChanged;
            if (_isWin32TabActive)
            {
                if (_currentApplication != null)
                {
                    appObjectChanged = MarkObjectInAppWindow(newPoint);
                }
                else
                {
                    //Check if we have window under mouse:
                    appObjectChanged = MarkApplicationWindow(newPoint);
                }

                // A window whose rectangle no longer matches the window marker is re-marked, so
                // the outline follows a moved or resized target.
                if (_currentWindow != null && !_currentWindow.Component.GetWindowRectangle().Equals(currentWindowRect))
                {
                    this.RunOnControlThread(MarkCurrentWindow);
                }
            }
            else
            {
                IWebComponent oldWebComponent = _currentWebComponent;
                if (_webBrowser != null)
                {
                    if (_webBrowser.ViewPortBounds().Contains(x, y))
                    {
                        var time1 = DateTime.Now;
                        _currentWebComponent = _webBrowser.GetElementAt(x, y);
                        var time2 = DateTime.Now;
                        var elapsed = (time2 - time1).TotalMilliseconds;
                    }
                }
                else
                {
                    _currentWebComponent = null;
                }

                // Static Equals treats two nulls as equal, so losing no element and finding none
                // counts as unchanged.
                appObjectChanged = !Equals(oldWebComponent, _currentWebComponent);
            }

            // When _currentControl is null the null-conditional yields null, !null stays null and
            // "== true" is false, so only appObjectChanged can force the redraw.
            if (appObjectChanged || !_currentControl?.GetWindowRectangle().Equals(currentControlRect) == true)
            {
                var time1 = DateTime.Now;
                this.RunOnControlThread(() => MarkComponentAtPoint(newPoint));
                var time2 = DateTime.Now;
                var elapsed = (time2 - time1).TotalMilliseconds;
            }
            else
            {
                this.RunOnControlThread(() => ShowMouseCoordinates(newPoint.X, newPoint.Y));
            }
        }

        /// <summary>
        /// Hit-tests the open windows at the point and takes the one with the lowest
        /// GetVirtualZOrder value. It wraps that window's handle as the current window and keeps
        /// the window marker highlighted only while the pressed-down object is that window. With no
        /// window under the cursor, any current application is stopped and dropped while
        /// _currentWindow is kept. The marker is redrawn and a change is always reported.
        /// </summary>
        private bool MarkApplicationWindow(Point newPoint)
        {
            // Find topmost window
            var foundWindow =
                _currentApplicationDialogs.Where(d => d.Component.GetWindowRectangle().Contains(newPoint))
                    .OrderBy(d => d.Component.GetVirtualZOrder()).FirstOrDefault();

            if (foundWindow != null)
            {
                _currentWindow = (Window) _componentFactory.CreateWindow(foundWindow.WindowHandle);
                if (_mousePressedDownAtComponent != null)
                {
                    if (_mousePressedDownAtComponent.Equals(_currentWindow?.Component))
                    {
                        _windowMarker.Highlight();
                    }
                    else
                    {
                        _windowMarker.UnHighlight();
                    }
                }
            }
            else
            {
                _currentApplication?.STOP(5);
                _currentApplication = null;
            }

            this.RunOnControlThread(MarkCurrentWindow);

            return true;
        }

        /// <summary>
        /// Searches only when the point lies over one of the application's windows: it clears the
        /// cache, descends from the main window, then tries each dialog in order, keeping the
        /// previous control if all fail. It then sets the highlight against the pressed-down object
        /// and reports whether the control differs from before. A COMException during that
        /// comparison means the control is gone, so it is cleared and the search repeats; on the
        /// retry the previous control is null, so the result is just whether something was found.
        /// </summary>
        private bool MarkObjectInAppWindow(Point newPoint)
        {
            bool appObjectChanged;
            int x = newPoint.X, y = newPoint.Y;
            IAutomatableComponent previousControl = _currentControl;
            if (_currentWindow?.Component != null && PointIsOverCurrentWindow(x, y))
            {
                _currentWindow.Component.ClearCache();
                IAutomatableComponent newControl =
                    FindMatchingObjectInParent(_currentWindow.Component, x, y);
                if (newControl == null) // Check dialogue windows
                {
                    foreach (var window in _currentApplicationDialogs)
                    {
                        newControl = FindMatchingObjectInParent(window.Component, x, y);
                        if (newControl != null)
                        {
                            break;
                        }
                    }
                }

                _currentControl = newControl ?? _currentControl;
            }

            if (_mousePressedDownAtComponent != null)
            {
                if (_mousePressedDownAtComponent.Equals(_currentControl))
                {
                    _objectMarker.Highlight();
                }
                else
                {
                    _objectMarker.UnHighlight();
                }
            }


            try
            {
                // Examples: previous null and current null gives false; previous null and current
                // set gives true; otherwise the control's own Equals decides.
                appObjectChanged = previousControl != null ? !previousControl.Equals(_currentControl) : _currentControl != null; 
            }
            catch (COMException)
            {
                // Control is not available anymore
                _currentControl = null;
                return MarkObjectInAppWindow(newPoint);
            }

            return appObjectChanged;
        }

        /// <summary>
        /// UI-thread bundle run after a change: outline and text fields first, then the snippet
        /// built from the current object, then the coordinates.
        /// </summary>
        private void MarkComponentAtPoint(Point point)
        {
            MarkCurrentControl();
            ShowActionCode();
            ShowMouseCoordinates(point.X, point.Y);
        }

        /// <summary>
        /// Marshals itself to the UI thread. In Win32 mode it outlines the control, shows class and
        /// title, and blanks the selector. In web mode it shows tag, text and CSS selector. Any
        /// failure reading the element is treated as the element being gone:
        /// ShowComponentUnavailableWarning clears it and calls back in, and with a null element the
        /// else branch ends the cycle.
        /// </summary>
        private void MarkCurrentControl()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(MarkCurrentControl));
                return;
            }

            if (_isWin32TabActive)
            {
                if (_currentControl != null)
                {
                    _objectMarker.Mark(_currentControl.GetWindowRectangle());
                }
                else
                {
                    _objectMarker.Unmark();
                }

                ObjectClassText.Text = _currentControl?.Class;
                ObjectTitleText.Text = _currentControl?.Title;
                ObjectSelectorText.Text = "";
            }
            else if (IsWebTabActive)
            {
                if (_currentWebComponent != null)
                {
                    try
                    {
                        _objectMarker.Mark(_currentWebComponent.GetWindowRectangle());
                        ObjectClassText.Text = _currentWebComponent?.Tag;
                        ObjectTitleText.Text = _currentWebComponent?.Text;
                        ObjectSelectorText.Text = _currentWebComponent?.CssSelector;
                    }
                    catch
                    {
                        ShowComponentUnavailableWarning();
                    }
                }
                else
                {
                    _objectMarker.Unmark();
                    ObjectClassText.Text = "";
                    ObjectTitleText.Text = "";
                    ObjectSelectorText.Text = "";
                }
            }
        }

        /// <summary>
        /// Shows the screen point and, when a reference rectangle exists (the window in Win32 mode,
        /// the element in web mode), the point relative to its top-left corner. Example: cursor
        /// (500, 300) over a rectangle starting at (400, 250) reads element coordinates ((100,
        /// 50)).
        /// </summary>
        private void ShowMouseCoordinates(int x, int y)
        {
            WindowBounds window = null;
            if (_isWin32TabActive && _currentWindow?.Component != null)
            {
                window = _currentWindow.Component.GetWindowRectangle();
            }
            else if (IsWebTabActive && _currentWebComponent != null)
            {
                window = _currentWebComponent.GetWindowRectangle();
            }

            if (window == null)
            {
                StatusLabel.Text = $@"Mouse last point: ({x}, {y})";
            }
            else
            {
                StatusLabel.Text =
                    $@"Mouse last point: ({x}, {y}) In element coordinates: (({x - window.Left}, {y - window.Top}))";
            }
        }

        /// <summary>
        /// Depth-first descent. Returns null when the point is outside parent; otherwise it follows
        /// the first child in GetChildren order whose rectangle holds the point and returns the
        /// deepest component reached. There is no backtracking: if that first child contains the
        /// point but none of its children do, the child itself is returned, and overlapping later
        /// siblings are never tried.
        /// </summary>
        private IAutomatableComponent FindMatchingObjectInParent(IAutomatableComponent parent, int x, int y)
        {
            IAutomatableComponent foundComponent = null;
            if (parent != null && parent.GetWindowRectangle().Contains(x, y))
            {
                IAutomatableComponent firstChildAtPoint =
                    parent.GetChildren().FirstOrDefault(c => c.GetWindowRectangle().Contains(x, y));
                if (firstChildAtPoint != null)
                {
                    foundComponent = FindMatchingObjectInParent(firstChildAtPoint, x, y);
                }
                else
                {
                    foundComponent = parent;
                }
            }

            return foundComponent;
        }

        /// <summary>
        /// Marshals itself to the UI thread. Win32 mode outlines the current window's bounds, web
        /// mode outlines the browser viewport, and with nothing to outline the marker is hidden.
        /// </summary>
        private void MarkCurrentWindow()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(MarkCurrentWindow));
                return;
            }

            bool noWindow = false;
            if (_isWin32TabActive)
            {
                if (_currentWindow != null)
                {
                    _windowMarker.Mark(_currentWindow.GetBounds());
                }
                else
                {
                    noWindow = true;
                }
            }
            else if (_webBrowser != null)
            {
                _windowMarker.Mark(_webBrowser.ViewPortBounds());
            }
            else
            {
                noWindow = true;
            }

            if (noWindow)
            {
                _windowMarker.Unmark();
            }
        }

        /// <summary>
        /// Writes to WarningLabel rather than StatusLabel and starts a fire-and-forget timer that
        /// blanks it after the given number of seconds.
        /// </summary>
        private void ShowStatusText(string text, int displayTimeInSeconds = 5)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => ShowStatusText(text)));
                return;
            }

            WarningLabel.Text = text;
            _ = ClearWarningAfterAsync(displayTimeInSeconds);
        }

        /// <summary>
        /// Used whenever reading the current object throws: it drops both current objects and
        /// redraws markers and snippet, so the stale references are not read again.
        /// </summary>
        private void ShowComponentUnavailableWarning()
        {
            ShowStatusText("The previously selected component is not available anymore");
            _currentWebComponent = null;
            _currentControl = null;
            MarkCurrentControl();
            MarkCurrentWindow();
            ShowActionCode();
        }

        /// <summary>
        /// Waits without blocking; the Invoke keeps the label update on the UI thread whichever
        /// thread the continuation resumes on.
        /// </summary>
        private async Task ClearWarningAfterAsync(int seconds)
        {
            await Task.Delay(TimeSpan.FromSeconds(seconds));
            StatusLabel.Invoke(new Action(() => WarningLabel.Text = ""));
        }

        /// <summary>
        /// Requires a window and control in Win32 mode, or a running browser in web mode. The
        /// internal-capture flag stays set for the whole run so the hooks and polling ignore the
        /// synthetic input and the input dialog. The form is hidden while the action runs and shown
        /// again afterwards, with any result text in a message box.
        /// </summary>
        private void ExecuteButton_Click(object sender, EventArgs e)
        {
            _captureUserInputForInternalUse = true;
            if ((_isWin32TabActive && _currentWindow != null && _currentControl != null) ||
                (IsWebTabActive && _webBrowser != null))
            {
                string executionResult = null;
                try
                {
                    if (ActionSelector.SelectedItem is IAction action)
                    {
                        // A running action stopwatch is paused while the context is built, because
                        // that can open the input dialog, and resumed afterwards, so typing time
                        // is not counted into the next recorded Wait.
                        bool wasRunning = false;
                        if (_actionStopwatch.IsRunning)
                        {
                            wasRunning = true;
                            _actionStopwatch.Stop();
                        }

                        ShowActionCode();
                        _currentWindow?.Component?.ClearCache();
                        var context = GetActionContext(action, true);
                        Visible = false; // Hide the interface while executing
                        if (wasRunning)
                        {
                            _actionStopwatch.Start();
                        }

                        executionResult = ExecuteCurrentCode(context, action);
                        // After a navigate action the URL box is updated from the browser's
                        // current URL.
                        if (ActionSelector.SelectedItem is Navigate navigateAction)
                        {
                            startUrlText.Text = _webBrowser.Url;
                        }
                    }
                }
                catch (Exception exc)
                {
                    // Failures become a warning box; the code after the catch still restores the
                    // form.
                    MessageBox.Show(this, $@"{exc.Message}", @"Error while executing command",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // Bring the form to top
                BringToFront();
                Focus();
                Visible = true;

                if (!string.IsNullOrWhiteSpace(executionResult))
                {
                    MessageBox.Show(this, executionResult, @"Action result", MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                }
            }

            _captureUserInputForInternalUse = false;
        }

        /// <summary>
        /// Returns null without running when the action needs text and none was given (dialog
        /// cancelled or empty). With the checkbox checked, the snippet in CodeText, built by
        /// ShowActionCode with the placeholder, gets the real text substituted and is appended to
        /// _script, and the whole accumulated script goes to the clipboard. Example: a snippet
        /// holding "Hello, World!" with typed "abc" is stored with "abc". Otherwise it just returns
        /// the action's own result text.
        /// </summary>
        private string ExecuteCurrentCode(ActionContext context, IAction action)
        {
            if (string.IsNullOrEmpty(context.Text) && action.NeedsText)
            {
                return null;
            }

            if (CopyExToClipboardChkBox.Checked)
            {
                _script.AppendLine(CodeText.Text.Replace(DefaultInputText, context.Text));
                Clipboard.SetText(_script.ToString());
            }

            return action.Execute(context);
        }

        /// <summary>
        /// Returns null unless the dialog ends with OK and the form's Result is not empty.
        /// </summary>
        private string GetInputText(Point centerLocation)
        {
            string result = null;
            // The using block disposes the dialog however it closes; the point's coordinates are
            // passed to the form's constructor.
            using (var form = new TypeInputForm(centerLocation.X, centerLocation.Y))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    if (!String.IsNullOrEmpty(form.Result))
                    {
                        result = form.Result;
                    }
                }
            }

            return result;
        }

        private void ActionSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any change of selected action immediately rebuilds the snippet.
            ShowActionCode();
        }

        /// <summary>
        /// Clears the snippet and builds a context, using placeholder text unless withUserInput
        /// asks for the dialog. Code is rendered only when the action accepts the context, so an
        /// invalid context leaves the box empty. Only the final text assignment is marshalled, and
        /// a failure while rendering is treated as the object being gone.
        /// </summary>
        private void ShowActionCode(bool withUserInput = false)
        {
            // Fetch selected action.
            CodeText.Text = "";

            var selectedItem = ActionSelector.SelectedItem;
            if (selectedItem is IAction action)
            {
                CodeText.Text = "";
                var context = GetActionContext(action, withUserInput);

                // Validate context
                if (action.ValidateContext(context))
                {
                    try
                    {
                        if (CodeText.InvokeRequired)
                        {
                            CodeText.Invoke(new Action(() => CodeText.Text = action.AsCode(context)));
                        }
                        else
                        {
                            CodeText.Text = action.AsCode(context);
                        }
                    }
                    catch
                    {
                        // Browser might no longer be available when code is requested
                        // Ignore exception
                        ShowComponentUnavailableWarning();
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a null action. An explicit input always wins; without one, text actions
        /// get the dialog's text (possibly null) or the placeholder, and other actions get null
        /// text. The Win32 branch is chosen from the tab control's current selection and builds an
        /// application-window wrapper plus control; otherwise the browser and element are used.
        /// </summary>
        private ActionContext GetActionContext(IAction action, bool withUserInput, string input = null)
        {
            if (action == null)
            {
                return null;
            }

            var text = input;

            if (action.NeedsText && input == null)
            {
                text = withUserInput ? GetInputText(Cursor.Position) : DefaultInputText;
            }

            if (applicationTypeTab.SelectedTab == win32ApplicationTab)
            {
                return new ActionContext(CreateApplicationWindow(), _currentControl, text);
            }

            return new ActionContext(_webBrowser, _currentWebComponent, text);
        }

        /// <summary>
        /// Returns null unless both an application and a window are current; a missing process id
        /// becomes -1.
        /// </summary>
        private ApplicationWindow CreateApplicationWindow()
        {
            if (_currentApplication == null || _currentWindow == null)
            {
                return null;
            }

            return new ApplicationWindow
            {
                Component = (AutomatableComponent) _currentWindow.Component,
                ProcessId = _currentApplication.ApplicationProcess.ProcessId ?? -1,
                WindowHandle = _currentWindow.Component.WindowHandle,
                WindowTitle = _currentWindow.GetTitle()
            };
        }

        /// <summary>
        /// Builds the context with user input, so a text action prompts first and the copied code
        /// carries the real text; nothing is copied when validation fails.
        /// </summary>
        private void CopyToClipBoardButton_Click(object sender, EventArgs e)
        {
            if (ActionSelector.SelectedItem is IAction action)
            {
                CodeText.Text = "";
                var context = GetActionContext(action, true);

                if (action.ValidateContext(context))
                {
                    try
                    {
                        Clipboard.SetText(action.AsCode(context));
                    }
                    catch
                    {
                        ShowComponentUnavailableWarning();
                    }
                }
            }
        }

        /// <summary>
        /// Win32 only. Aiming is stopped first, the cache is cleared and the whole child tree
        /// loaded under a wait cursor before the hierarchy dialog opens. The object marker is
        /// hidden during the dialog; OK makes the chosen control current and marks it, while cancel
        /// restores the marker's earlier visibility.
        /// </summary>
        private void SelectFromTreeButton_Click(object sender, EventArgs e)
        {
            if (IsWebTabActive)
            {
                MessageBox.Show(this, $@"Webbrowser does not support this yet", @"Message", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            else if (_currentWindow != null)
            {
                StopAiming();
                Cursor = Cursors.WaitCursor;
                _currentWindow.Component.ClearCache();
                _currentWindow.Component.GetAllChildrenRecursively();
                using (ControlHierarchy searchForm = new ControlHierarchy(CreateApplicationWindow()))
                {
                    bool visible = _objectMarker.Visible;
                    _objectMarker.Visible = false;
                    if (searchForm.ShowDialog(this) == DialogResult.OK)
                    {
                        _currentControl = searchForm.SelectedControl;
                        MarkCurrentControl();
                        ShowActionCode();
                    }
                    else
                    {
                        _objectMarker.Visible = visible;
                    }

                    Cursor = this.DefaultCursor;
                }
            }
            else
            {
                MessageBox.Show(this, $@"Use the finder to select a window to analyze first.", @"Message",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Drops the current window and control and redraws, which hides both markers.
        /// </summary>
        private void ClearButton_Click(object sender, EventArgs e)
        {
            _currentWindow = null;
            _currentControl = null;
            MarkCurrentWindow();
            MarkCurrentControl();
        }

        /// <summary>
        /// Toggles the browser. Starting picks a wrapper class from the driver file name's prefix
        /// under .\Drivers\, subscribes to bounds changes, starts it (private mode per checkbox),
        /// navigates to the URL and arms aiming. An unknown prefix only shows a message. Any
        /// exception disposes the partial browser and resets the controls to the stopped state.
        /// Afterwards the window marker is redrawn, and with a browser running the viewport centre
        /// is probed for an initial object.
        /// </summary>
        private void startBrowserButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            if (_webBrowser == null)
            {
                try
                {
                    var driverName = DriverHelper.GetDriverName((BrowserTypes) browserSelector.SelectedItem);

                    // The prefix test ignores case, so any casing of the driver name selects the
                    // same wrapper.
                    if (driverName.StartsWith("chrome", StringComparison.CurrentCultureIgnoreCase))
                    {
                        _webBrowser = new ChromeWebBrowser(".\\Drivers\\" + driverName, _windowHelper,
                            _mouse, _keyboard);
                    }
                    else if (driverName.StartsWith("edge", StringComparison.CurrentCultureIgnoreCase))
                    {
                        _webBrowser = new EdgeWebBrowser(".\\Drivers\\" + driverName, _windowHelper,
                            _mouse, _keyboard);
                    }
                    else
                    {
                        MessageBox.Show(this, $@"Unknown browser: {driverName}",
                            @"Cannot start browser");
                    }

                    // Skipped when the prefix was unknown and no wrapper was created.
                    if (_webBrowser != null)
                    {
                        _webBrowser.OnBrowserBoundsChanged += _webBrowser_OnBrowserBoundsChanged;
                        _webBrowser.StartBrowser(InPrivateBrowsingCheckbox.Checked);
                        _webBrowser.Navigate(startUrlText.Text);
                        startBrowserButton.Text = @"STOP";
                        browserSelector.Enabled = false;
                        StartAiming();
                        SelectedWindowAimButton.FlatAppearance.BorderColor = Color.Red;
                        toolTip1.SetToolTip(SelectedWindowAimButton, LocateWebObjectInWindow);
                        SelectedWindowAimButton.Enabled = true;
                    }
                }
                catch (Exception exception)
                {
                    MessageBox.Show(this, $@"Error while starting browser: {exception.Message}",
                        @"Cannot start browser");

                    ((IDisposable) _webBrowser)?.Dispose();
                    _webBrowser = null;
                    startBrowserButton.Text = @"START";
                    browserSelector.Enabled = true;
                    StopAiming();
                    SelectedWindowAimButton.FlatAppearance.BorderColor = Color.LightGray;
                    SelectedWindowAimButton.Enabled = false;
                }
            }
            else
            {
                ((IDisposable) _webBrowser).Dispose();
                _webBrowser = null;
                startBrowserButton.Text = @"START";
                browserSelector.Enabled = true;
                StopAiming();
                SelectedWindowAimButton.FlatAppearance.BorderColor = Color.LightGray;
                SelectedWindowAimButton.Enabled = false;
            }

            BringToFront();
            Cursor = Cursors.Default;
            MarkCurrentWindow();
            if (_webBrowser != null)
            {
                // Probing the viewport centre gives the marker a starting object without waiting
                // for the cursor to move.
                var center = _webBrowser.ViewPortBounds().Center;
                MarkObjectInAppWindow(new Point((int) center.X, (int) center.Y));
            }
            else
            {
                _currentWebComponent = null;
                MarkCurrentControl();
            }
        }

        /// <summary>
        /// May be raised off the UI thread; the local function redraws both markers on the UI
        /// thread so the outlines follow the browser window.
        /// </summary>
        private void _webBrowser_OnBrowserBoundsChanged(object sender, EventArgs e)
        {
            void UpdateMarkers()
            {
                MarkCurrentWindow();
                MarkCurrentControl();
            }

            if (InvokeRequired)
            {
                Invoke(new Action(UpdateMarkers));
            }
            else
            {
                UpdateMarkers();
            }
        }

        /// <summary>
        /// Hooks are stopped first so no more events reach the closing form, then the polling
        /// thread is told to exit and any browser is disposed.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            KeyboardHook.Stop();
            MouseHook.Stop();
            _windowIsClosing = true;
            if (_webBrowser != null)
            {
                ((IDisposable) _webBrowser).Dispose();
                _webBrowser = null;
                startBrowserButton.Text = @"START";
            }
        }

        /// <summary>
        /// The web mode is simply the negation of the cached Win32 flag.
        /// </summary>
        private bool IsWebTabActive => !_isWin32TabActive;

        /// <summary>
        /// Markers are redrawn before the flag is updated, so they still use the previous mode. The
        /// flag then switches labels, action list and aim-button state. In web mode the aim button
        /// stays disabled until a browser is started, and resetting the action index refreshes the
        /// snippet.
        /// </summary>
        private void applicationTypeTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            MarkCurrentWindow();
            MarkCurrentControl();
            _isWin32TabActive = applicationTypeTab.SelectedTab == win32ApplicationTab;
            if (_isWin32TabActive)
            {
                ObjectClassLabel.Text = "Class";
                ObjectTitleLabel.Text = "Title";
                ObjectSelectorLabel.Text = "Id";
                ObjectSelectorText.Visible = false;
                ObjectSelectorLabel.Visible = false;
                ActionSelector.Items.Clear();
                ActionSelector.Items.AddRange(Win32ActionRegistry.Actions);
                SelectFromTreeButton.Visible = true;
                ActionSelector.SelectedIndex = 0;
                SelectedWindowAimButton.FlatAppearance.BorderColor = Color.Orange;
                SelectedWindowAimButton.Enabled = true;
                toolTip1.SetToolTip(SelectedWindowAimButton, LocateAppByWindow);
            }
            else
            {
                ObjectClassLabel.Text = @"Tag";
                ObjectTitleLabel.Text = @"Text";
                ObjectSelectorLabel.Text = @"Selector";
                ObjectSelectorText.Visible = true;
                ObjectSelectorLabel.Visible = true;
                ActionSelector.Items.Clear();
                ActionSelector.Items.AddRange(WebActionRegistry.Actions);
                ActionSelector.SelectedIndex = 0;
                SelectedWindowAimButton.Enabled = false;
                SelectedWindowAimButton.FlatAppearance.BorderColor = Color.LightGray;
                SelectFromTreeButton.Visible = false;
            }
        }

        /// <summary>
        /// The same button arms and disarms aiming.
        /// </summary>
        private void SelectedWindowAimButton_Click(object sender, EventArgs e)
        {
            if (_aimingWindow)
            {
                StopAiming();
            }
            else
            {
                StartAiming();
            }
        }

        /// <summary>
        /// Marshals itself to the UI thread. The window is kept only when an application is
        /// attached; otherwise it is dropped and the START caption restored. Both current objects
        /// are always cleared and redrawn. An active recording is ended, which shows the recorded
        /// script. The tree button remains visible only in Win32 mode with a window left.
        /// </summary>
        private void StopAiming()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(StopAiming));
                return;
            }

            _aimingWindow = false;

            SelectedWindowAimButton.BackgroundImage = Properties.Resources.Aim;

            if (_currentApplication == null)
            {
                _currentWindow = null;
                StartApplicationButton.Text = @"START";
            }

            _currentControl = null;
            _currentWebComponent = null;

            MarkCurrentControl();
            MarkCurrentWindow();
            if (IsInteractionActive)
            {
                StopScriptRecording();
            }

            StartInteractionButton.Enabled = false;
            SelectFromTreeButton.Visible = _isWin32TabActive && _currentWindow != null;
        }

        /// <summary>
        /// Every caller in this class runs on the UI thread. In Win32 mode the window list is
        /// refreshed at once so the first hit test does not wait for the polling thread. With no
        /// application attached the caption becomes SELECT and the mouse hook starts, so a press
        /// and release over one window attaches it. With a target already present the interaction
        /// button is enabled instead.
        /// </summary>
        private void StartAiming()
        {
            SelectedWindowAimButton.BackgroundImage = Properties.Resources.Aim_armed;

            if (_isWin32TabActive)
            {
                _currentWindow?.Component.ClearCache();
                _currentApplicationDialogs =
                    ProcessWindowLoader.GetOpenWindows(_currentApplication?.ApplicationProcess?.ProcessId,
                        _internalWindowHandles);
            }

            _aimingWindow = true;
            if (_isWin32TabActive && _currentApplication == null)
            {
                StartApplicationButton.Text = @"SELECT";
                MouseHook.Start();
            }
            else if ((IsWebTabActive && _webBrowser != null) || (_isWin32TabActive && _currentWindow != null))
            {
                StartInteractionButton.Enabled = true;
            }
        }

        /// <summary>
        /// Intercepts only while recording, not busy, and with the cursor over the current object.
        /// In that case it marks the form busy, starts a thread that opens the typing form seeded
        /// with the released key, and swallows the key; every other key passes through.
        /// </summary>
        private void KeyboardHook_KeyUp(object sender, KeyEventArgs e)
        {
            bool cursorIsOverObject = _isWin32TabActive
                ? _currentControl != null && _currentControl.GetWindowRectangle().Contains(Cursor.Position)
                : _currentWebComponent != null && _currentWebComponent.GetWindowRectangle().Contains(Cursor.Position);

            if (!cursorIsOverObject || !IsInteractionActive || _captureUserInputForInternalUse)
            {
                e.Handled = false;
                return;
            }

            _captureUserInputForInternalUse = true;
            Thread typingThread = new Thread(() => Type(e.KeyCode));
            typingThread.Start();
            e.Handled = true;
        }

        /// <summary>
        /// Uses the same test as KeyUp and swallows the press, so the target never receives half a
        /// keystroke; the typing itself is handled on release.
        /// </summary>
        private void KeyboardHook_KeyDown(object sender, KeyEventArgs e)
        {
            bool cursorIsOverObject = _isWin32TabActive
                ? _currentControl != null && _currentControl.GetWindowRectangle().Contains(Cursor.Position)
                : _currentWebComponent != null && _currentWebComponent.GetWindowRectangle().Contains(Cursor.Position);

            if (!cursorIsOverObject || !IsInteractionActive || _captureUserInputForInternalUse)
            {
                e.Handled = false;
                return;
            }

            e.Handled = true;
        }

        /// <summary>
        /// After the marshalled re-entry it opens a non-modal typing form at the centre of the
        /// current object, seeded with the key. It then clicks 100 pixels right and down from the
        /// form's corner. The busy flag set in KeyUp stays on until InputForm_FormClosed, so the
        /// hooks ignore typing inside this form.
        /// </summary>
        private void Type(Keys keyDownCode)
        {
            if (InvokeRequired)
            {
                // We might try to invoke this method before the the user has released the key
                Thread.Sleep(100);
                Invoke(new Action(() => Type(keyDownCode)));
                return;
            }

            PointF targetLocation = _isWin32TabActive
                ? _currentControl.GetWindowRectangle().Center
                : _currentWebComponent.GetWindowRectangle().Center;
            Focus();

            var inputForm = new TypeInputForm((int) targetLocation.X, (int) targetLocation.Y, keyDownCode);
            inputForm.Result = "";
            inputForm.Show(this);
            inputForm.BringToFront();
            inputForm.Focus();
            _mouse.Click(inputForm.Left + 100, inputForm.Top + 100, false);
            // Just a hack to get the target control to retain focus:
            _objectMarker.Highlight();

            inputForm.FormClosed += InputForm_FormClosed;
        }

        /// <summary>
        /// On OK it finds the typing action for the mode and builds the context with the typed text
        /// as explicit input, so no further dialog appears. It runs the action on the target, then
        /// appends a wait and the code to the recorded script. Whatever the result, press state,
        /// highlight and the busy flag are cleared so the hooks resume.
        /// </summary>
        private void InputForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (sender is TypeInputForm inputForm && inputForm.DialogResult == DialogResult.OK)
            {
                var action = _isWin32TabActive
                    ? Win32ActionRegistry.Actions.FirstOrDefault(a => a is TypeToControl)
                    : WebActionRegistry.Actions.FirstOrDefault(a => a is TypeToWebElement);
                var context = GetActionContext(action, true, inputForm.Result);

                action.Execute(context);
                AddWaitTimeToScript();
                _recordedScript.AppendLine(action.AsCode(context));
            }

            _mousePressedDownAtComponent = null;
            _objectMarker.UnHighlight();
            _captureUserInputForInternalUse = false;
        }

        /// <summary>
        /// The pressed object is copied before a left release clears it, so the release can still
        /// be compared with its press. Events over this form or during internal work pass through.
        /// In Win32 mode with a window picked but no application attached, the events are
        /// swallowed, and a press and release over the same window attaches it. Otherwise events
        /// reach the target, and while recording, a release over the object pressed appends a click
        /// statement to the script.
        /// </summary>
        private void MouseHook_MouseAction(object sender, MouseActionEventArgs e)
        {
            object pressedDownAtComponent = _mousePressedDownAtComponent;
            if (e.MouseEvent == MouseEvents.LeftMouseUp)
            {
                _mousePressedDownAtComponent = null;
            }

            if (Bounds.Contains(Cursor.Position) || _captureUserInputForInternalUse)
            {
                // Cursor is over our form so do not interfere with normal interactions on the form
                _objectMarker.UnHighlight();
                return;
            }

            if (_isWin32TabActive)
            {
                // Items can only be interacted with after the window has been located
                if (_currentApplication == null && _currentWindow != null)
                {
                    if (e.MouseEvent == MouseEvents.LeftMouseDown)
                    {
                        _mousePressedDownAtComponent = _currentWindow.Component;
                        _windowMarker.Highlight();
                    }
                    else if (e.MouseEvent == MouseEvents.LeftMouseUp && pressedDownAtComponent != null)
                    {
                        if (pressedDownAtComponent.Equals(_currentWindow.Component))
                        {
                            AttachToMarkedWindow();
                        }

                        _mousePressedDownAtComponent = null;
                        _windowMarker.UnHighlight();
                    }

                    // Stopping the chain keeps the selection press and release from reaching the
                    // window being picked.
                    e.StopCallChain = true;
                    return;
                }
            }

            e.StopCallChain = false;
            if (!IsInteractionActive || CurrentComponentBounds?.Contains(Cursor.Position) != true)
            {
                return;
            }

            // Cursor is over a component and the user is wanting to execute actions 
            if (e.MouseEvent == MouseEvents.LeftMouseDown)
            {
                _mousePressedDownAtComponent = CurrentObject;
                _objectMarker.Highlight();
            }
            else if (e.MouseEvent == MouseEvents.LeftMouseUp && pressedDownAtComponent != null)
            {
                _objectMarker.UnHighlight();
                if (!pressedDownAtComponent.Equals(CurrentObject))
                {
                    return;
                }

                var action = _isWin32TabActive
                    ? Win32ActionRegistry.Actions.FirstOrDefault(a => a is Win32Click)
                    : WebActionRegistry.Actions.FirstOrDefault(a => a is WebClick);

                if (action != null)
                {
                    var context = GetActionContext(action, false);

                    if ((_isWin32TabActive && context.Control != null) ||
                        (IsWebTabActive && context.WebComponent != null))
                    {
                        // Coordinates go into the click statement only when the exact-location
                        // checkbox is checked.
                        context.IncludeCoordinates = MatchExactClickPointCheckBox.Checked;
                        AddWaitTimeToScript();
                        _recordedScript.AppendLine(action.AsCode(context));
                        // The whole script so far is copied after each click, so the clipboard
                        // always holds the full recording.
                        Clipboard.SetText(_recordedScript.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// The first action after a reset only starts the stopwatch. Each later one inserts the
        /// elapsed seconds rounded to one decimal, or to whole seconds from 2 upward, formatted
        /// with the invariant culture. Examples: 1,234 ms gives Wait(1.2); 2,760 ms gives 2.8, then
        /// 3, so Wait(3); 40 ms gives Wait(0).
        /// </summary>
        private void AddWaitTimeToScript()
        {
            if (_actionStopwatch.IsRunning)
            {
                // Add wait based on the amount of time elapsed between the last action and this action
                var milliseconds = _actionStopwatch.ElapsedMilliseconds;
                double seconds = Math.Round(milliseconds / 1000.0, 1);
                if (seconds >= 2)
                {
                    // Round without decimals
                    seconds = Math.Round(seconds);
                }

                string secondsString =
                    seconds.ToString(CultureInfo.InvariantCulture); // Make sure we only get decimal point

                _recordedScript.AppendLine($"Wait({secondsString});");
                _actionStopwatch.Restart();
            }
            else
            {
                _actionStopwatch.Restart();
            }
        }

        private void Main_Load(object sender, EventArgs e)
        {
            // Handles exist once the form has loaded, so the list of the form's own windows can be
            // filled here.
            _internalWindowHandles = new[] {Handle, _windowMarker.Handle, _objectMarker.Handle};
        }

        /// <summary>
        /// The button caption drives the flow. CANCEL cancels a pending start. Any attached
        /// application is stopped or released, covering the STOP and DETACH captions. START
        /// launches from the text fields, and the remaining SELECT caption attaches to the marked
        /// window.
        /// </summary>
        private void StartApplicationButton_Click(object sender, EventArgs e)
        {
            if (StartApplicationButton.Text == "CANCEL")
            {
                CancelStartingApplication();
            }
            else if (_currentApplication != null)
            {
                StopApplication();
            }
            else if (StartApplicationButton.Text == @"START")
            {
                BeginStartingApplication();
            }
            else
            {
                AttachToMarkedWindow();
            }
        }

        /// <summary>
        /// Needs a marked window; the owning process id is read from its handle and the running
        /// process is wrapped. The DETACH caption makes the next click release the application
        /// without ending its process, because StopApplication ends it only under STOP.
        /// </summary>
        private void AttachToMarkedWindow()
        {
            if (_currentWindow == null)
            {
                ShowWarningMessageBox("Unable to find a marked window to select");
                return;
            }

            User32.GetWindowThreadProcessId(_currentWindow.Component.WindowHandle, out int processId);
            _currentApplication =
                (Engine.ScriptSandbox.ScriptComponents.Application) _componentFactory
                    .CreateApplicationFromRunningProcess(processId);

            CommandLineText.Text = _currentApplication.CommandLine;
            StartApplicationButton.Text = @"DETACH";
            UpdateForCurrentApplication();
            _expectingProcessExit = false;
            StartInteractionButton.Enabled = true;
        }

        /// <summary>
        /// StartApplication runs on its own thread so the form stays responsive. The cancel flag is
        /// cleared before the thread starts, and the CANCEL caption turns the next click into a
        /// cancel.
        /// </summary>
        private void BeginStartingApplication()
        {
            _startApplicationThread = new Thread(() =>
                StartApplication(CommandLineText.Text, WorkingFolderText.Text, MainWindowTitleText.Text,
                    MainWindowClassText.Text, MainWindowProcessText.Text));
            _startIsCancelled = false;
            _startApplicationThread.Start();
            StartApplicationButton.Text = @"CANCEL";
            StatusLabel.Text = @"Locating the application window...";
            Cursor = Cursors.WaitCursor;
        }

        private void CancelStartingApplication()
        {
            // The flag is set before cancelling, so a failure the start thread hits afterwards
            // shows no error box.
            _startIsCancelled = true;
            _currentApplication?.ApplicationProcess?.CancelStartProcess();
        }

        /// <summary>
        /// Runs on the start thread. It creates the application and starts it with the title, class
        /// and process-name criteria. Success requires both a main window and a process id, after
        /// which ApplicationStarted continues on the UI thread. Any other outcome stops the
        /// application, with a warning unless cancelled; the message depends on whether a process
        /// id exists.
        /// </summary>
        private void StartApplication(string cmdLine, string workingFolder, string title, string @class,
            string processName)
        {
            try
            {
                _currentApplication =
                    (Engine.ScriptSandbox.ScriptComponents.Application) _componentFactory.CreateApplication(cmdLine,
                        workingFolder);
                ((IApplication) _currentApplication).START(title, @class, processName);

                if (_currentApplication.MainWindow != null &&
                    _currentApplication.ApplicationProcess?.ProcessId.HasValue == true)
                {
                    ApplicationStarted();
                }
                else
                {
                    ShowWarningMessageBox("The main application window was not found after starting it.");
                    StopApplication();
                }
            }
            catch (Exception e)
            {
                if (!_startIsCancelled)
                {
                    string message =
                        _currentApplication?.ApplicationProcess?.ProcessId.HasValue != true
                            ? $"The process could not be started: {e.Message}"
                            : $"The process was started, but its main window could not be located: {e.Message}";
                    ShowWarningMessageBox(message);
                }

                StopApplication();
            }
        }

        /// <summary>
        /// Marshals itself to the UI thread. Sets the STOP caption, arms aiming if needed, and
        /// clears _expectingProcessExit so a later exit counts as unexpected.
        /// </summary>
        private void ApplicationStarted()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ApplicationStarted));
                return;
            }

            StartApplicationButton.Text = @"STOP";
            UpdateForCurrentApplication();
            if (!_aimingWindow)
            {
                StartAiming();
            }

            StatusLabel.Text = "";
            Cursor = Cursors.Default;
            _expectingProcessExit = false;
        }

        /// <summary>
        /// Shared by the start and attach paths. It takes the main window and opens a Process by id
        /// with EnableRaisingEvents so Exited can fire. The browser tab is locked while an
        /// application is attached, the window is marked, the object under the cursor is probed,
        /// and title, class and process name are filled in.
        /// </summary>
        private void UpdateForCurrentApplication()
        {
            _currentWindow = (Window) _currentApplication.MainWindow;
            _currentApplicationProcess = System.Diagnostics.Process.GetProcessById(
                _currentApplication.ApplicationProcess.ProcessId.Value);

            _currentApplicationProcess.EnableRaisingEvents = true;
            _currentApplicationProcess.Exited += Process_Exited;

            browserTab.Enabled = false;
            SelectedWindowAimButton.FlatAppearance.BorderColor = Color.Red;
            MarkCurrentWindow();
            toolTip1.SetToolTip(SelectedWindowAimButton, LocateObjectInWindow);
            MarkObjectInAppWindow(Cursor.Position);
            MarkCurrentControl();
            MainWindowTitleText.Text = _currentWindow.GetTitle();
            MainWindowClassText.Text = _currentWindow.GetClass();
            MainWindowProcessText.Text = _currentApplicationProcess.ProcessName;
            SelectFromTreeButton.Visible = _isWin32TabActive && _currentWindow != null;
        }

        /// <summary>
        /// Marshals itself to the UI thread. _expectingProcessExit is set first so Process_Exited
        /// ignores the coming exit. Only under the STOP caption, meaning the form started the
        /// application, is it ended; otherwise it is only dropped. All state is then cleared, the
        /// Win32 aiming controls restored, and aiming stopped if armed.
        /// </summary>
        private void StopApplication()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(StopApplication));
                return;
            }

            Cursor = Cursors.WaitCursor;
            _expectingProcessExit = true;
            if (StartApplicationButton.Text == @"STOP")
            {
                _currentApplication?.STOP(5);
            }

            _currentApplication = null;
            _currentWindow = null;
            _currentControl = null;
            _currentApplicationProcess = null;
            MarkCurrentWindow();
            MarkCurrentControl();
            browserTab.Enabled = true;
            SelectedWindowAimButton.FlatAppearance.BorderColor = Color.Orange;
            toolTip1.SetToolTip(SelectedWindowAimButton, LocateAppByWindow);
            StartApplicationButton.Text = @"START";
            StatusLabel.Text = "";
            SelectFromTreeButton.Visible = false;

            if (_aimingWindow)
            {
                StopAiming();
            }

            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Ignores exits the form caused itself. Otherwise the process name is read first, then the
        /// warning box and the cleanup run on the UI thread.
        /// </summary>
        private void Process_Exited(object sender, EventArgs e)
        {
            if (_expectingProcessExit)
            {
                return;
            }

            var appName = _currentApplication.ApplicationProcess.ProcessName;
            if (InvokeRequired)
            {
                Invoke(new Action(() =>
                    MessageBox.Show(this, $@"{appName} has closed unexpectedly", @"XRay Message",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning)));
                Invoke(new Action(StopApplication));
            }
            else
            {
                MessageBox.Show(this, $@"{appName} has closed unexpectedly", @"XRay Message",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                StopApplication();
            }
        }

        /// <summary>
        /// Marshals itself, so the start thread can show warning boxes owned by the form.
        /// </summary>
        private void ShowWarningMessageBox(string message)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => ShowWarningMessageBox(message)));
                return;
            }

            MessageBox.Show(this, message, @"XRay Message", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Clearing the pressed object keeps a press made before the toggle from pairing with a
        /// later release. Resetting the stopwatch means the first recorded action gets no Wait
        /// line.
        /// </summary>
        private void StartInteractionButton_Click(object sender, EventArgs e)
        {
            if (IsInteractionActive)
            {
                StopScriptRecording();
            }
            else
            {
                StartScriptRecording();
            }

            // Make sure that we do not treat an old pressed down point as a new one
            _mousePressedDownAtComponent = null;
            _actionStopwatch.Reset();
        }

        /// <summary>
        /// Starts both hooks, flips the caption that stores the mode, and restarts the script with
        /// its header line.
        /// </summary>
        private void StartScriptRecording()
        {
            _actionStopwatch.Reset();
            _captureUserInputForInternalUse = false;
            MouseHook.Start();
            KeyboardHook.Start();
            IsInteractionActive = true;
            _recordedScript.Clear();
            _recordedScript.AppendLine("// Begin XRay execute ");
        }

        /// <summary>
        /// Stops both hooks, removes highlights, and shows the recorded script in a modal dialog.
        /// </summary>
        private void StopScriptRecording()
        {
            KeyboardHook.Stop();
            MouseHook.Stop();
            IsInteractionActive = false;
            _objectMarker.UnHighlight();
            _windowMarker.UnHighlight();

            var form = new InteractionScript(_recordedScript.ToString());
            form.ShowDialog(this);
        }

        /// <summary>
        /// Cancels a tab switch while a browser runs, while an application is attached, or while
        /// aiming; the first matching case shows its own message and stops the checks.
        /// </summary>
        private void applicationTypeTab_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if ((IsWebTabActive) && _webBrowser != null)
            {
                ShowWarningMessageBox("Switch between application types is not allowed when you are running the browser");
                e.Cancel = true;
                return;
            }

            if (_isWin32TabActive && _currentApplication != null)
            {
                ShowWarningMessageBox("Switch between application types is not allowed when you are running an application");
                e.Cancel = true;
                return;
            }

            if (_aimingWindow)
            {
                ShowWarningMessageBox("Switch between application types is not allowed when you are locating an application");
                e.Cancel = true;
            }
        }

        private void startUrlText_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same handler as the button, so it also stops a running browser.
            if (e.KeyCode == Keys.Return)
            {
                startBrowserButton_Click(startBrowserButton, EventArgs.Empty);
            }
        }

        private void CopyExToClipboardChkBox_CheckedChanged(object sender, EventArgs e)
        {
            // Either toggle of the checkbox starts the accumulated executed script over from
            // empty.
            _script.Clear();
        }
    }
}
