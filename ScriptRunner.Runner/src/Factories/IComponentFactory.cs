/*
 * Contract for creating script components. ComponentFactory implements it and passes itself to
 * components so they can create related windows and processes.
 */
using SeldaFen.Engine.ScriptBase.Components;
using ScriptRunner.OS.Win32.Process;
using System;

namespace ScriptRunner.Runner.Factories
{
    public interface IComponentFactory
    {
        IApplication CreateApplication(string commandLine, string workingFolder);

        IKeyboard CreateKeyboard();

        IMouse CreateMouse();

        IOperatingSystem CreateOperatingSystem();

        IProcess CreateProcess(int processId);

        IProcess CreateProcess(IProcessWrapper process);

        IWindow CreateWindow(IntPtr handle);
    }
}
