using System.ComponentModel;
using System.Runtime.InteropServices;
using SeldaFen.Engine.ScriptBase.Components;

namespace SeldaFen.Engine.ScriptBase
{
    public abstract partial class ScriptBase
    {
        /// <summary>
        /// EditorBrowsable(Never) hides these fields from code completion, so script authors see
        /// the keyword methods. Every keyword dereferences one of them, so each field must be set
        /// before the keywords that use it are called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IApplication Application;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public IKeyboard Keyboard;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public IMouse Mouse;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public IOperatingSystem OperatingSystem;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public IScriptParameters Parameters;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public IWebBrowser Browser;
        
        /// <summary>
        /// Every Windows and Browser guard reads through Application, so Application must be set
        /// before any guarded member is used.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public ApplicationTypes ApplicationType => Application.ApplicationType;

        /// <summary>
        /// Gets or sets the command line used to launch the application. For Windows applications only.
        /// </summary>
        /// <example>CommandLine = "calc.exe"</example>
        public string CommandLine
        {
            get
            {
                // Both get and set throw for any type other than Windows, including Browser.
                if (ApplicationType != ApplicationTypes.Windows)
                {
                    throw new System.InvalidOperationException("The CommandLine field may only be used for Windows applications.");
                }
                return Application.CommandLine;    
            }
            set
            {
                 if (ApplicationType != ApplicationTypes.Windows)
                {
                    throw new System.InvalidOperationException("The CommandLine field may only be used for Windows applications.");
                }   
                Application.CommandLine = value;
            }
        }

        /// <summary>
        /// The working directory of the application. This is only used for application launch.
        /// It can be set to set the 'Start in' shortcut setting for example.
        /// </summary>
        public string WorkingDirectory
        {
            get{
                // Same Windows-only rule as CommandLine, on both get and set.
                if (ApplicationType != ApplicationTypes.Windows)
                {
                    throw new System.InvalidOperationException("The WorkingDirectory field may only be used for Windows applications.");
                }
                return Application.WorkingDirectory;  
            }

            set{
                if (ApplicationType != ApplicationTypes.Windows)
                {
                    throw new System.InvalidOperationException("The WorkingDirectory field may only be used for Windows applications.");
                } 
                Application.WorkingDirectory = value;
            }
        }

        /// <summary>
        /// Returns the main window of a Windows application or the browser window for browsers.
        /// </summary>
        public IWindow MainWindow 
        {
            get {
                // Every type other than Windows takes the browser path, not only Browser, and this
                // path skips the type check of the GetBrowserWindow keyword.
                if (ApplicationType != ApplicationTypes.Windows) {
                    return Browser.GetBrowserWindow();
                }
                return Application.MainWindow;
            }
        }

        /// <returns>TRUE if the application was launched successfully.</returns>
        public bool START(string mainWindowTitle = null, string mainWindowClass = null, string processName = null,int timeout = 180, bool continueOnError = false,  bool forceKillOnExit = true)
        {
                // There is no type check; START forwards for every ApplicationType.
                return Application.START(mainWindowTitle, mainWindowClass, processName, timeout, continueOnError,forceKillOnExit);
        }

        /// <summary>
        /// Stops the application and closes all related UI elements.
        /// </summary>
        public void STOP(int timeout = 5)
        {
            // The default of 5 matches IProcess.Stop.
            Application.STOP(timeout);
        }

        /// <summary>
        /// Stops the application with a custom error.
        /// </summary>
        public void ABORT(string error)
        {
            Application.ABORT(error);
        }

        /// <summary>
        /// Start a new timer.
        /// </summary>
        /// <param name="name">Name of the timer</param>
        public void StartTimer(string name)
        {
            Application.StartTimer(name);
        }

        /// <summary>
        /// Stop the timer.
        /// </summary>
        /// <param name="name">Name of the timer</param>
        public void StopTimer(string name)
        {
            Application.StopTimer(name);
        }

        /// <summary>
        /// Cancel the timer.
        /// </summary>
        /// <param name="name">Name of the timer</param>
        public void CancelTimer(string name)
        {
            Application.CancelTimer(name);
        }

        /// <summary>
        /// Wait a fixed amount of time. You may use decimal values for more precise waiting, for example: 0.1 (equal to 100 ms)
        /// </summary>
        /// <param name="seconds">Number of seconds to wait</param>
        public void Wait(double seconds, bool showOnScreen = false, string onScreenText = "Waiting...")
        {
            Application.Wait(seconds, showOnScreen, onScreenText);
        }

        /// <summary>
        /// Create an event.
        /// </summary>
        /// <param name="title">The title of the event.</param>
        /// <param name="description">The description. (Optional)</param>
        public void CreateEvent(string title, string description = null)
        {
            Application.CreateEvent(title, description);
        }

        /// <summary>
        /// Log a message.
        /// </summary>
        /// <param name="message">The message.</param>
        public void Log(string message)
        {
            Application.Log(message);
        }

        /// <summary>
        /// Log the UI element that was selected.
        /// </summary>
        /// <param name="component">The window or control data to display in the log.</param>
        public void Log(object component)
        {
            Application.Log(component);
        }

        #pragma warning disable CA1065
        #pragma warning disable CS0809
        #pragma warning disable CS0114
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new System.Type GetType() => base.GetType();

        /// <summary>
        /// Keeps the base hash, which stays consistent with the reference equality in Equals.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new int GetHashCode() => base.GetHashCode();
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new string ToString() => base.ToString();

        /// <summary>
        /// Reference equality: with an object operand, == compares references here.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public new bool Equals(object obj) => this == obj;
    }
}
