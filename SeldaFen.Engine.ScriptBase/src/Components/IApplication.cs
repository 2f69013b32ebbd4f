using System;
using System.ComponentModel;

namespace SeldaFen.Engine.ScriptBase.Components
{
    /// <summary>
    /// Type of code which can be accessed 
    /// </summary>
    public enum ApplicationTypes
    {
        Windows=1,
        Browser=2,
        Win32=Windows,
        WindowsApp=Windows,
        Normal=Windows,
        Emulator=Windows,
        Web=Browser
    }

    public interface IApplication
    {
        [EditorBrowsable(EditorBrowsableState.Never)]
        ApplicationTypes ApplicationType { get; }
        
        string CommandLine { get; set; }

        string WorkingDirectory { get; set; }

        IWindow MainWindow { get; }

        /// <summary>
        /// Launch application by executing commandline.
        /// </summary>
        /// <param name="mainWindowTitle">Regex match on window title to identify the main window.</param>
        /// <param name="mainWindowClass">Regex match on window class to identify the main window.</param>
        /// <param name="processName">Regex match on process name to identify the main window. Usefull if the process name is different then the window title. For example: EXCEL.EXE.</param>
        /// <param name="timeout">Time in seconds to wait for the main window to appear.</param>
        /// <param name="continueOnError">Specifies if the script should continue to execute if this command fails</param>
        /// <remarks>Either mainWindowTitle, mainWindowClass or processName must be set</remarks>
        /// <requirement>CommandLine is required to be set before calling this</requirement>
        bool START(string mainWindowTitle = null, string mainWindowClass = null, string processName = null, int timeout = 180, bool continueOnError = false, bool forceKillOnExit = true);

        /// <summary>
        /// Close application by closing top level window
        /// </summary>
        /// <requirement>START has been executed before</requirement>
        void STOP(int timeout = 5);

        void ABORT(string error);

        void StartTimer(string name);

        void StopTimer(string name);

        void CancelTimer(string name);

        /// <summary>
        /// Pauses the current execution for a specified time.
        /// </summary>
        void Wait(double seconds, bool showOnScreen = false, string onScreenText = "Waiting...");

        /// <summary>
        /// Creates an event.
        /// </summary>
        /// <param name="title">The title of the event.</param>
        /// <param name="description">The description. (Optional)</param>
        void CreateEvent(string title, string description = null);

        void Log(string message);

        void Log(object component);

        #region standard class methods
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        Type GetType();
 
        [EditorBrowsable(EditorBrowsableState.Never)]
        int GetHashCode();
       
        [EditorBrowsable(EditorBrowsableState.Never)]
        string ToString();

        [EditorBrowsable(EditorBrowsableState.Never)]
        bool Equals(object obj);
        #endregion
    }
}
