/*
 * Builds the script-facing components (applications, processes, windows and the operating system)
 * from the singleton wrappers and services it receives through its constructor. Each Create method
 * hands those shared dependencies to a new component. It also passes the factory itself along, so
 * a component can create related components; for example, a window resolves its owning process
 * this way. Keyboard and mouse are not newly built: the same injected instances are returned every
 * time. Processes come from IProcessFactory, either from a command line and working folder or by
 * attaching to a process id.
 */
using SeldaFen.Automation.Win32.Helpers;
using ScriptRunner.OS.Win32.FileSystemWrapper;
using ScriptRunner.OS.Win32.Process;
using ScriptRunner.OS.Win32.RegistryWrapper;
using ScriptRunner.Runner.Services;
using System;
using System.Collections.Generic;
using System.IO;
using SeldaFen.Engine.ScriptBase.Components;
using ScriptRunner.Logging.Interfaces;
using ScriptRunner.Runner.ScriptComponents;
using ScriptRunner.Runner.Timers;

namespace ScriptRunner.Runner.Factories
{
    public class ComponentFactory : IComponentFactory
    {
        private readonly IFileSystemWrapper _fileSystemWrapper;
        private readonly IKeyboard _keyboard;
        private readonly ILogger _logger;
        private readonly IMouse _mouse;
        private readonly IProcessFactory _processFactory;
        private readonly IProcessRegistry _processRegistry;
        private readonly IRegistryWrapper _registryWrapper;
        private readonly IResultsReportingService _resultsReportingService;
        private readonly ITimerRegistry _timerRegistry;
        private readonly IWindowHelper _windowHelper;
        private string _browserDriverFolder;

        private readonly IDictionary<string, string> _defaultApps = new Dictionary<string, string>()
        {
            { "notepad", "notepad.exe"},
            { "wordpad", @"C:\Program Files\Windows NT\Accessories\wordpad.exe"},
            { "paint", @"mspaint.exe"}
        };

        /// <summary>
        /// Every dependency is required, and any null argument throws ArgumentNullException naming
        /// that parameter. Because of this, the Create methods can use their fields without
        /// checking them.
        /// </summary>
        public ComponentFactory(IProcessFactory processFactory, IProcessRegistry processRegistry, IWindowHelper windowHelper, IMouse mouse, IKeyboard keyboard,
                                ITimerRegistry timerRegistry, IFileSystemWrapper fileSystemWrapper, IRegistryWrapper registryWrapper, IResultsReportingService resultsReportingService, ILogger logger)
        {
            if (processFactory == null)
                throw new ArgumentNullException(nameof(processFactory));
            if (processRegistry == null)
                throw new ArgumentNullException(nameof(processRegistry));
            if (windowHelper == null)
                throw new ArgumentNullException(nameof(windowHelper));
            if (mouse == null)
                throw new ArgumentNullException(nameof(mouse));
            if (keyboard == null)
                throw new ArgumentNullException(nameof(keyboard));
            if (timerRegistry == null)
                throw new ArgumentNullException(nameof(timerRegistry));
            if (logger == null)
                throw new ArgumentNullException(nameof(logger));
            if(fileSystemWrapper == null)
                throw new ArgumentNullException(nameof(fileSystemWrapper));
            if(registryWrapper == null)
                throw new ArgumentNullException(nameof(registryWrapper));
            if (resultsReportingService == null)
                throw new ArgumentNullException(nameof(resultsReportingService));

            _processFactory = processFactory;
            _processRegistry = processRegistry;
            _windowHelper = windowHelper;
            _mouse = mouse;
            _keyboard = keyboard;
            _timerRegistry = timerRegistry;
            _fileSystemWrapper = fileSystemWrapper;
            _registryWrapper = registryWrapper;
            _resultsReportingService = resultsReportingService;
            _logger = logger;
        }

        /// <summary>
        /// Gets the process wrapper from IProcessFactory first, then wraps it in a WindowsApp
        /// Application. The object initializer also stores the command line and working folder on
        /// the application.
        /// </summary>
        public IApplication CreateApplication(string commandLine, string workingFolder)
        {
            var processWrapper = _processFactory.Create(commandLine, workingFolder);
            return new Application(ApplicationTypes.WindowsApp, _timerRegistry, _logger, this, _resultsReportingService, processWrapper){ CommandLine = commandLine, WorkingDirectory = workingFolder };
        }

        /// <summary>
        /// Passes null for the process wrapper and sets no command line or working folder, unlike
        /// CreateApplication.
        /// </summary>
        public IApplication CreateBrowserApplication()
        {
            return new Application(ApplicationTypes.Browser, _timerRegistry, _logger, this, _resultsReportingService, null);
        }

        /// <summary>
        /// Returns the shared injected keyboard rather than a new one. Every caller, and every
        /// Window this factory creates, therefore works through the same instance.
        /// </summary>
        public IKeyboard CreateKeyboard()
        {
            return CreateKeyboardInternal();
        }

        private IKeyboard CreateKeyboardInternal()
        {
            return _keyboard;
        }

        /// <summary>
        /// Like CreateKeyboard, this hands out the one injected mouse that Windows created here
        /// also receive.
        /// </summary>
        public IMouse CreateMouse()
        {
            return CreateMouseInternal();
        }

        private IMouse CreateMouseInternal()
        {
            return _mouse;
        }

        /// <summary>
        /// Builds a new OperatingSystem component on each call, giving it the process factory,
        /// window helper, logger, file system and registry wrappers, and this factory.
        /// </summary>
        public IOperatingSystem CreateOperatingSystem()
        {
            return new ScriptComponents.OperatingSystem(_processFactory, _windowHelper, _logger, _fileSystemWrapper, _registryWrapper, this);
        }

        /// <summary>
        /// Attaches to the running process with this id through IProcessFactory. Window.GetProcess
        /// reaches this after looking up the window's owning process id.
        /// </summary>
        public IProcess CreateProcess(int processId)
        {
            var processWrapper = _processFactory.Attach(processId);
            return CreateProcessInternal(processWrapper);
        }

        /// <summary>
        /// Wraps an existing process wrapper directly, without going through IProcessFactory.
        /// </summary>
        public IProcess CreateProcess(IProcessWrapper process)
        {
            return CreateProcessInternal(process);
        }

        /// <summary>
        /// Both CreateProcess overloads end here, so Process construction lives in one place.
        /// </summary>
        private IProcess CreateProcessInternal(IProcessWrapper process)
        {
            return new ScriptComponents.Process(process, this, _logger);
        }

        public IWindow CreateWindow(IntPtr handle)
        {
            return CreateWindowInternal(handle);
        }

        /// <summary>
        /// Window rejects IntPtr.Zero with ArgumentNullException, so passing a zero handle to
        /// CreateWindow fails here.
        /// </summary>
        private IWindow CreateWindowInternal(IntPtr handle)
        {
            return new ScriptRunner.Runner.ScriptComponents.Window(handle, this, _windowHelper, _mouse, _keyboard, _logger);
        }
    }
}
