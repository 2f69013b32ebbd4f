using SeldaFen.Automation.Win32.Web;
using SeldaFen.Engine.ScriptBase.Components;

using ScriptRunner.OS.Win32.Process;
using System;

using IWebBrowser = SeldaFen.Engine.ScriptBase.Components.IWebBrowser;
using IWebComponent = SeldaFen.Engine.ScriptBase.Components.IWebComponent;

namespace Engine.ScriptSandbox.Factories
{

    /// <summary>
    /// The Component Factory allows the test script to instantiate new components which may be 
    /// used to perform actions on the target operating system. 
    /// Typical components include the ability to start processes, access the file system and the
    /// UI (in terms of the mouse and keyboard)
    /// </summary>
    /// <remarks> The component factory may create the following components :
    /// <list type="bullet">
    /// <item>
    /// Operating System Instance - A virtualization of services and utilities which may be invoked on the host Operating System.
    /// For example, to start new processes.
    /// <code>
    /// // A new operating system instance:
    /// var os = ComponentFactory.CreateOperatingSystem();
    /// </code>
    /// </item>
    /// </list>
    /// </remarks>
    public interface IComponentFactory
    {
        /// <summary>
        /// The implementation returns null rather than throwing when the process cannot be
        /// attached.
        /// </summary>
        IApplication CreateApplicationFromRunningProcess(
            int         processId
            );

 

        IApplication CreateApplication(string commandLine, string workingFolder);

        IApplication CreateBrowserApplication();

        IKeyboard CreateKeyboard();
    
        IMouse CreateMouse();

        IOperatingSystem CreateOperatingSystem();

        /// <summary>
        /// Wraps a process attached by its id.
        /// </summary>
        IProcess CreateProcess(int processId);

        /// <summary>
        /// Wraps an already existing process wrapper without attaching again.
        /// </summary>
        IProcess CreateProcess(IProcessWrapper process);

        IWindow CreateWindow(IntPtr handle);

        /// <summary>
        /// Also records the browser type and driver path that the parameterless CreateBrowser uses
        /// later.
        /// </summary>
        IWebBrowser CreateBrowser(
            BrowserTypes  browserType,
            string        driverPath,
            string        initialUrl
            );

        IWebComponent CreateWebComponent(SeldaFen.Automation.Win32.Web.IWebComponent webComponentInstance);


        /// <summary>
        /// Depends on state left by the three-argument CreateBrowser, so that overload must be
        /// called first.
        /// </summary>
        SeldaFen.Automation.Win32.Web.IWebBrowser CreateBrowser();
    }
}
