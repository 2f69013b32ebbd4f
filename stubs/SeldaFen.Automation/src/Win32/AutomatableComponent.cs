// Stand-in for the library's automatable window or control (user32 window handles, UI Automation):
// an X window and its child windows, acted on with xdotool and read with x11-utils (xwininfo, xprop).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using SeldaFen.Automation.Win32.Components;
using SeldaFen.Automation.Win32.WindowsAPI;
using SeldaFen.Engine.ScriptBase.Components;

namespace SeldaFen.Automation.Win32
{
    public class AutomatableComponent : IAutomatableComponent
    {
        private readonly IMouse _mouse;
        private readonly IKeyboard _keyboard;
        private readonly bool _isChildControl;
        private IList<IAutomatableComponent> _children;

        /// <param name="isChildControl">False for a top-level window, true for a control inside one.</param>
        public AutomatableComponent(IMouse mouse, IKeyboard keyboard, IntPtr windowHandle, bool isChildControl)
        {
            _mouse = mouse ?? throw new ArgumentNullException(nameof(mouse));
            _keyboard = keyboard ?? throw new ArgumentNullException(nameof(keyboard));
            _isChildControl = isChildControl;
            WindowHandle = windowHandle;
        }

        public IntPtr WindowHandle { get; }

        /// <summary>
        /// The window's class (the class part of WM_CLASS); empty when it has none.
        /// </summary>
        public string Class => Regex.Match(XTools.TryRun("xprop", "-id", Id, "WM_CLASS") ?? "", "\"[^\"]*\", \"([^\"]*)\"").Groups[1].Value;

        private long Id => XTools.Id(WindowHandle);

        /// <summary>
        /// Under X the server answers for a window as long as it exists; an X client that hangs is not seen.
        /// </summary>
        public static bool WindowIsResponsive(IntPtr windowHandle)
        {
            return XTools.TryRun("xwininfo", "-id", XTools.Id(windowHandle)) != null;
        }

        public string GetTitle()
        {
            return (XTools.TryRun("xdotool", "getwindowname", Id) ?? "").TrimEnd('\n');
        }

        public string Title => GetTitle();

        /// <summary>
        /// The index of the window in its parent's list of children, which xwininfo gives from the top of the
        /// stacking order down; -1 when the window is gone.
        /// </summary>
        public int GetVirtualZOrder()
        {
            var parent = Regex.Match(XTools.TryRun("xwininfo", "-children", "-id", Id) ?? "", "Parent window id: (0x[0-9a-fA-F]+)");
            if (!parent.Success)
            {
                return -1;
            }

            var siblings = WindowList.GetChildWindows(new IntPtr(Convert.ToInt64(parent.Groups[1].Value, 16)));
            return siblings.Select(w => w.Handle).ToList().IndexOf(WindowHandle);
        }

        /// <summary>
        /// The window's place on the screen, as xwininfo gives it (xdotool's geometry counts a child window's offset
        /// in its parent twice); empty when the window is gone, as user32 answers for a destroyed window.
        /// </summary>
        public WindowBounds GetWindowRectangle()
        {
            var info = XTools.TryRun("xwininfo", "-id", Id);
            return info == null ? new WindowBounds(0, 0, 0, 0) : ToBounds(info);
        }

        public void Minimize()
        {
            XTools.Run("xdotool", "windowminimize", Id);
        }

        public void Maximize()
        {
            XTools.Run("xdotool", "windowmove", Id, 0, 0, "windowsize", Id, "100%", "100%");
        }

        public void Restore()
        {
            XTools.Run("xdotool", "windowmap", Id, "windowraise", Id);
        }

        /// <summary>
        /// A top-level window closes with its X client; a control is only hidden.
        /// </summary>
        public void Close()
        {
            XTools.Run("xdotool", _isChildControl ? "windowunmap" : "windowkill", Id);
        }

        public void Focus()
        {
            XTools.Run("xdotool", "windowraise", Id, "windowfocus", "--sync", Id);
        }

        public void Type(string text, int cpm, bool hideInLogging)
        {
            Focus();
            _keyboard.Type(text, cpm, hideInLogging);
        }

        public bool Click(bool continueOnError)
        {
            return AtCenter(continueOnError, (x, y) => _mouse.Click(x, y, continueOnError));
        }

        public bool DoubleClick(bool continueOnError)
        {
            return AtCenter(continueOnError, (x, y) => _mouse.DoubleClick(x, y, continueOnError));
        }

        public bool RightClick(bool continueOnError)
        {
            return AtCenter(continueOnError, (x, y) => _mouse.RightClick(x, y, continueOnError));
        }

        public bool MoveMouseToCenter(bool continueOnError)
        {
            return AtCenter(continueOnError, (x, y) => _mouse.MouseMove(x, y, continueOnError));
        }

        public IEnumerable<IAutomatableComponent> GetChildren()
        {
            return _children ?? (_children = WindowList.GetChildWindows(WindowHandle).Select(ToComponent).ToList());
        }

        public IEnumerable<IAutomatableComponent> GetAllChildControls()
        {
            return GetChildren().SelectMany(child => new[] { child }.Concat(child.GetAllChildControls())).ToList();
        }

        public IEnumerable<IAutomatableComponent> GetAllChildrenRecursively()
        {
            return GetAllChildControls();
        }

        public void ClearCache()
        {
            _children = null;
        }

        /// <summary>
        /// The first control whose class and title match the regular expressions given (empty matches any).
        /// </summary>
        public IAutomatableComponent FindControl(string className, string title, int timeoutInSeconds, bool searchRecursively, bool continueOnError)
        {
            return WaitForControl(timeoutInSeconds, continueOnError, $"className={className}, title={title}", () =>
                Descendants(WindowHandle, searchRecursively)
                    .FirstOrDefault(w => Matches(w.ClassName, className) && Matches(w.Title, title))?.Handle);
        }

        /// <summary>
        /// Evaluates <paramref name="xpath"/> over the control tree: each control is an element named
        /// after its class ("Window" when it has none), with its Name and Handle as attributes.
        /// </summary>
        public IAutomatableComponent FindControlWithXPath(string xpath, int timeoutInSeconds, bool continueOnError)
        {
            return WaitForControl(timeoutInSeconds, continueOnError, $"xpath={xpath}", () =>
            {
                var tree = new XDocument(ToElement(new WindowInfo(WindowHandle, GetTitle(), Class)));
                var found = tree.XPathSelectElement(xpath);
                return found == null ? (IntPtr?)null : new IntPtr(long.Parse(found.Attribute("Handle").Value));
            });
        }

        /// <summary>
        /// Two components are the same when they stand for the same window.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is IAutomatableComponent other && other.WindowHandle == WindowHandle;
        }

        public override int GetHashCode()
        {
            return WindowHandle.GetHashCode();
        }

        public override string ToString()
        {
            return $"{Class} \"{GetTitle()}\" 0x{Id:x}";
        }

        private IAutomatableComponent ToComponent(WindowInfo window)
        {
            return new AutomatableComponent(_mouse, _keyboard, window.Handle, true);
        }

        private bool AtCenter(bool continueOnError, Func<double, double, bool> action)
        {
            WindowBounds bounds;
            try
            {
                bounds = ToBounds(XTools.Run("xwininfo", "-id", Id));
            }
            catch (Exception) when (continueOnError)
            {
                return false;
            }

            return action(bounds.Center.X, bounds.Center.Y);
        }

        private static WindowBounds ToBounds(string xwininfoOutput)
        {
            int Value(string name) => int.Parse(Regex.Match(xwininfoOutput, name + @":\s+(-?\d+)").Groups[1].Value);

            return new WindowBounds(Value("Absolute upper-left X"), Value("Absolute upper-left Y"), Value("Width"), Value("Height"));
        }

        private IAutomatableComponent WaitForControl(int timeoutInSeconds, bool continueOnError, string conditions, Func<IntPtr?> find)
        {
            var end = DateTime.Now.AddSeconds(timeoutInSeconds);
            while (true)
            {
                var handle = find();
                if (handle.HasValue)
                {
                    return ToComponent(new WindowInfo(handle.Value, null, null));
                }

                if (DateTime.Now >= end)
                {
                    break;
                }

                Thread.Sleep(200);
            }

            if (continueOnError)
            {
                return null;
            }

            throw new Exception($"No control was found with the conditions {conditions}");
        }

        private static IEnumerable<WindowInfo> Descendants(IntPtr parent, bool recursively)
        {
            return WindowList.GetChildWindows(parent)
                .SelectMany(child => new[] { child }.Concat(recursively ? Descendants(child.Handle, true) : Enumerable.Empty<WindowInfo>()));
        }

        private static XElement ToElement(WindowInfo window)
        {
            return new XElement(
                XmlConvert.EncodeLocalName(string.IsNullOrEmpty(window.ClassName) ? "Window" : window.ClassName),
                new XAttribute("Name", window.Title ?? ""),
                new XAttribute("Handle", XTools.Id(window.Handle)),
                WindowList.GetChildWindows(window.Handle).Select(ToElement));
        }

        private static bool Matches(string value, string pattern)
        {
            return string.IsNullOrEmpty(pattern) || Regex.IsMatch(value ?? "", pattern);
        }
    }
}
