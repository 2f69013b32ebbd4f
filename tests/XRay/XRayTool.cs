using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ApplicationXRay;
using ApplicationXRay.UserInputHooks;
using SeldaFen.Automation.Input;
using SeldaFen.Automation.Win32;
using SeldaFen.Automation.Win32.Components;
using SeldaFen.Engine.ScriptBase.Components;

namespace Tests.XRay
{
    /// <summary>
    /// The tool's main window on its own STA thread with a message loop, as its Program runs it. Its controls are
    /// reached by their designer names, and clicked through their own handlers (PerformClick).
    /// </summary>
    internal sealed class XRayTool : IDisposable
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(30);
        private readonly Thread _thread;
        private readonly List<Process> _programs = new List<Process>();
        private Exception _loopError;

        public XRayTool()
        {
            var created = new TaskCompletionSource<Main>();
            _thread = new Thread(() =>
            {
                try
                {
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException, true);
                    var form = new Main();
                    form.Shown += (sender, e) => created.TrySetResult(form);
                    Application.Run(form);
                }
                catch (Exception e)
                {
                    _loopError = e;
                    created.TrySetException(e);
                }
            }) { IsBackground = true, Name = "XRay UI" };
            _thread.SetApartmentState(ApartmentState.STA);
            _thread.Start();
            Form = created.Task.Wait(Timeout) ? created.Task.Result : throw new TimeoutException("The XRay window did not show");
        }

        public Main Form { get; }

        public Mouse Mouse { get; } = new Mouse();

        public T Control<T>(string name) where T : Control => (T)Form.Controls.Find(name, true).Single();

        public string Text(string name) => Ui(() => Control<Control>(name).Text);

        public void SetText(string name, string text) => Ui(() => Control<Control>(name).Text = text);

        /// <summary>
        /// Clicks the button and waits for its handler.
        /// </summary>
        public void Click(string buttonName) => Ui(() => Control<Button>(buttonName).PerformClick());

        /// <summary>
        /// Clicks the button without waiting, for a handler that opens a modal dialog.
        /// </summary>
        public Task ClickLater(string buttonName) => UiLater(() => Control<Button>(buttonName).PerformClick());

        /// <summary>
        /// Runs the window's handler for the control without waiting, for a control that the designer hides.
        /// </summary>
        public Task HandleLater(string handler, string controlName) => UiLater(() =>
            typeof(Main).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { Control<Control>(controlName), EventArgs.Empty }));

        public T Ui<T>(Func<T> function)
        {
            return (T)Form.Invoke(function);
        }

        public void Ui(Action action)
        {
            Form.Invoke(action);
        }

        public Task UiLater(Action action)
        {
            var done = new TaskCompletionSource<bool>();
            Form.BeginInvoke(new Action(() =>
            {
                try
                {
                    action();
                    done.SetResult(true);
                }
                catch (Exception e)
                {
                    done.SetException(e);
                }
            }));
            return done.Task;
        }

        /// <summary>
        /// The marker the tool draws around the located window or object.
        /// </summary>
        public WindowBounds Marked(Marker.MarkerType type) => Ui(() => Form.OwnedForms.OfType<Marker>()
            .Single(m => m.Text == $"XRay {type} marker").GetWindowBounds());

        /// <summary>
        /// Waits until the tool's own dialog of the type opens (a message box is a form of the caption), then answers
        /// it on the tool's thread; gives what the answer returns.
        /// </summary>
        public T AnswerDialog<T>(Func<Form, bool> isDialog, Func<Form, T> answer)
        {
            Form dialog = null;
            Until(() => (dialog = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(isDialog))) != null, "a dialog to open");
            return Ui(() => answer(dialog));
        }

        /// <summary>
        /// Answers the message box with the caption by its OK button; gives the caption to show which one it was.
        /// </summary>
        public string AnswerMessageBox(string caption)
        {
            return AnswerDialog(f => f.Text == caption, f =>
            {
                f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                return f.Text;
            });
        }

        public void Until(Func<bool> condition, string what)
        {
            var end = DateTime.Now + Timeout;
            while (!condition())
            {
                if (_loopError != null || DateTime.Now > end)
                {
                    throw new TimeoutException($"Waited in vain for {what}", _loopError);
                }

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Rests the pointer at a point, as a user aims: the tool marks what is there on the second still look.
        /// </summary>
        public void RestAt(int x, int y)
        {
            Mouse.MouseMove(x - 2, y - 2);
            Thread.Sleep(150);
            Mouse.MouseMove(x, y);
            Thread.Sleep(300);
        }

        /// <summary>
        /// A click as long as a user's, so that the hook that watches the buttons sees it go down and up.
        /// </summary>
        public void UserClick()
        {
            Mouse.MouseDown();
            Thread.Sleep(200);
            Mouse.MouseUp();
            Thread.Sleep(200);
        }

        /// <summary>
        /// A key pressed as long as a user's, so that the hook that watches the keys sees it go down and up.
        /// </summary>
        public void UserKey(KeyCode key)
        {
            var keyboard = new Keyboard();
            keyboard.KeyDown(key);
            Thread.Sleep(200);
            keyboard.KeyUp(key);
        }

        /// <summary>
        /// Starts an xmessage dialog at the place, with its button and label named as a toolkit that names its
        /// windows does; answers its top-level window.
        /// </summary>
        public (Process Process, IntPtr Window) StartDialog(int x, int y, string text)
        {
            var process = Process.Start(new ProcessStartInfo("xmessage", $"-geometry +{x}+{y} {text}") { UseShellExecute = false });
            _programs.Add(process);
            WindowInfo window = null;
            Until(() => (window = WindowList.GetTopLevelWindows().FirstOrDefault(w =>
                SeldaFen.Automation.Win32.WindowsAPI.Windows.GetWindowProcessId(w.Handle) == process.Id)) != null, "the dialog's window");
            var form = WindowList.GetChildWindows(window.Handle).Single();
            var children = WindowList.GetChildWindows(form.Handle).OrderBy(c => Bounds(c.Handle).Y).ToArray();
            Run("xdotool", $"set_window --name {text} --class Label {children[0].Handle}");
            Run("xdotool", $"set_window --name okay --class Command {children[1].Handle}");
            return (process, window.Handle);
        }

        public static WindowBounds Bounds(IntPtr window) => new AutomatableComponent(new Mouse(), new Keyboard(), window, false).GetWindowRectangle();

        public static IntPtr[] Children(IntPtr window) =>
            new AutomatableComponent(new Mouse(), new Keyboard(), window, false).GetAllChildControls().Select(c => c.WindowHandle).ToArray();

        public void Dispose()
        {
            try
            {
                Ui(() => Form.Close());
                _thread.Join(Timeout);
            }
            finally
            {
                // The program subscribes once for its life; a test host goes on with other windows.
                MouseHook.MouseAction -= (EventHandler<MouseActionEventArgs>)Handler(typeof(EventHandler<MouseActionEventArgs>), "MouseHook_MouseAction");
                KeyboardHook.KeyDown -= (KeyEventHandler)Handler(typeof(KeyEventHandler), "KeyboardHook_KeyDown");
                KeyboardHook.KeyUp -= (KeyEventHandler)Handler(typeof(KeyEventHandler), "KeyboardHook_KeyUp");
                // The dialogs the test started, and those the tool started and left running.
                foreach (var program in _programs.Concat(StartedDialogs()).Where(p => !p.HasExited))
                {
                    program.Kill();
                    program.WaitForExit(5000);
                }
            }
        }

        /// <summary>
        /// The xmessage processes that this process started (their parent, the fourth field of /proc/N/stat).
        /// </summary>
        private static IEnumerable<Process> StartedDialogs()
        {
            var self = Process.GetCurrentProcess().Id.ToString();
            return Process.GetProcessesByName("xmessage").Where(p =>
            {
                try
                {
                    var stat = System.IO.File.ReadAllText($"/proc/{p.Id}/stat");
                    return stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1] == self;
                }
                catch (Exception)
                {
                    return false;
                }
            }).ToList();
        }

        private Delegate Handler(Type type, string method) =>
            Delegate.CreateDelegate(type, Form, typeof(Main).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic));

        private static void Run(string program, string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
            {
                process.WaitForExit();
            }
        }
    }
}
