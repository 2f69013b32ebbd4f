/*
 * Builds the script-facing components for a sandboxed script: applications, processes, windows,
 * browsers, web components, an operating-system facade, and the shared keyboard and mouse. Every
 * dependency is injected and checked for null once in the constructor. Most create methods wrap a
 * low-level object from an injected helper, such as a process wrapper, window handle or web
 * component, in a new component. Browser creation takes two steps: the three-argument
 * CreateBrowser stores the browser type and driver path on the factory, and the parameterless
 * CreateBrowser later reads them to build the concrete browser.
 */
using System;
using System.Collections.Generic;
using System.IO;

using SeldaFen.Automation.Win32.Helpers;
using SeldaFen.Automation.Win32.Web;
using SeldaFen.Engine.ScriptBase.Components;
using Microsoft.Extensions.Logging;
using ScriptRunner.OS.Win32.FileSystemWrapper;
using ScriptRunner.OS.Win32.Process;
using ScriptRunner.OS.Win32.RegistryWrapper;
using Engine.ScriptSandbox.ScriptComponents;
using Engine.ScriptSandbox.Services;
using Engine.ScriptSandbox.Exceptions;
using Engine.ScriptSandbox.Settings;
using Engine.ScriptSandbox.Timers;

using ScriptExecutionException = Engine.ScriptSandbox.Exceptions.ScriptExecutionException;
using IWebBrowser = SeldaFen.Engine.ScriptBase.Components.IWebBrowser;
using IWebComponent = SeldaFen.Engine.ScriptBase.Components.IWebComponent;

namespace Engine.ScriptSandbox.Factories
{
    /// <summary>
    /// Passes itself as an argument to most components it builds, including Application,
    /// OperatingSystem, Process, Window, WebBrowser and WebComponent.
    /// </summary>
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
        /// <summary>
        /// Set only by the three-argument CreateBrowser and read by the parameterless one. It stays
        /// null until the first such call.
        /// </summary>
        private string _driverPath;
        /// <summary>
        /// Starts at the enum's default value and, like _driverPath, is overwritten on every
        /// three-argument CreateBrowser call.
        /// </summary>
        private BrowserTypes _browserType;
        /// <summary>
        /// Maps short names to executables. Two entries are bare file names and one is a full path.
        /// </summary>
        private readonly IDictionary<string, string> _defaultApps = new Dictionary<string, string>
            {
                { "notepad", @"notepad.exe" },
                { "wordpad", @"C:\Program Files\Windows NT\Accessories\wordpad.exe" },
                { "paint", @"mspaint.exe" }
            };

        public ComponentFactory(
                IProcessFactory processFactory,
                IProcessRegistry processRegistry,
                IWindowHelper windowHelper,
                IMouse mouse,
                IKeyboard keyboard,
                ITimerRegistry timerRegistry,
                IFileSystemWrapper fileSystemWrapper,
                IRegistryWrapper registryWrapper,
                IResultsReportingService resultsReportingService,
                ILogger logger
            )
        {
            // The checks run in the order below, with logger checked before fileSystemWrapper,
            // unlike the parameter list. If several arguments are null, only the first one checked
            // is reported, and no field has been assigned yet.
            if (processFactory == null)
            {
                throw new ArgumentNullException(nameof(processFactory));
            }

            if (processRegistry == null)
            {
                throw new ArgumentNullException(nameof(processRegistry));
            }

            if (windowHelper == null)
            {
                throw new ArgumentNullException(nameof(windowHelper));
            }

            if (mouse == null)
            {
                throw new ArgumentNullException(nameof(mouse));
            }

            if (keyboard == null)
            {
                throw new ArgumentNullException(nameof(keyboard));
            }

            if (timerRegistry == null)
            {
                throw new ArgumentNullException(nameof(timerRegistry));
            }

            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            if (fileSystemWrapper == null)
            {
                throw new ArgumentNullException(nameof(fileSystemWrapper));
            }

            if (registryWrapper == null)
            {
                throw new ArgumentNullException(nameof(registryWrapper));
            }

            if (resultsReportingService == null)
            {
                throw new ArgumentNullException(nameof(resultsReportingService));
            }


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
        /// Any exception from attaching or from building the Application is caught and null is
        /// returned, so callers must check the result for null.
        /// </summary>
        public IApplication CreateApplicationFromRunningProcess(int processId)
        {
            try
            {
                var targetProcess = _processFactory.Attach(processId);

                return new Application(ApplicationTypes.Windows, _timerRegistry, _logger, this, _resultsReportingService, targetProcess);
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike the attach path, failures from _processFactory.Create reach the caller. The
        /// command line and folder are also assigned to the Application's CommandLine and
        /// WorkingDirectory.
        /// </summary>
        public IApplication CreateApplication(string commandLine, string workingFolder)
        {
            var targetProcess = _processFactory.Create(commandLine, workingFolder);

            var application = new Application(ApplicationTypes.Windows, _timerRegistry, _logger, this, _resultsReportingService, targetProcess)
            {
                CommandLine = commandLine,
                WorkingDirectory = workingFolder
            };

            return application;
        }

        /// <summary>
        /// A web application has no target process, so null is passed where the Windows paths pass
        /// the process wrapper.
        /// </summary>
        public IApplication CreateBrowserApplication()
        {
            return new Application(ApplicationTypes.Web, _timerRegistry, _logger, this, _resultsReportingService, null);
        }

        /// <summary>
        /// Returns the injected keyboard itself, so every call yields the same instance rather than
        /// a new one.
        /// </summary>
        public IKeyboard CreateKeyboard()
        {
            return this.CreateKeyboardInternal();
        }

        private IKeyboard CreateKeyboardInternal()
        {
            return this._keyboard;
        }

        /// <summary>
        /// Like CreateKeyboard, this always returns the one injected mouse.
        /// </summary>
        public IMouse CreateMouse()
        {
            return CreateMouseInternal();
        }

        private IMouse CreateMouseInternal()
        {
            return this._mouse;
        }

        /// <summary>
        /// Builds a new OperatingSystem on each call, but all of them share the same injected
        /// dependencies and this factory.
        /// </summary>
        public IOperatingSystem CreateOperatingSystem()
        {
            return
                new ScriptComponents.OperatingSystem(
                    _processFactory,
                    _windowHelper,
                    _logger,
                    _fileSystemWrapper,
                    _resultsReportingService,
                    _registryWrapper,
                    this);
        }

        /// <summary>
        /// Attach failures reach the caller here, unlike CreateApplicationFromRunningProcess, which
        /// turns them into null.
        /// </summary>
        public IProcess CreateProcess(int processId)
        {
            var process =  _processFactory.Attach(processId);

            return CreateProcessInternal(process);
        }

        /// <summary>
        /// Wraps a process wrapper the caller already holds, without attaching again. Both
        /// overloads end in CreateProcessInternal.
        /// </summary>
        public IProcess CreateProcess(IProcessWrapper process)
        {
            return CreateProcessInternal(process);
        }

        private IProcess CreateProcessInternal(IProcessWrapper process)
        {
            return new Process(process, this, _logger);
        }

        /// <summary>
        /// The handle is passed through as given, so a zero or stale handle is not detected here.
        /// </summary>
        public IWindow CreateWindow(IntPtr handle)
        {
            return CreateWindowInternal(handle);
        }

        /// <summary>
        /// This factory is registered as a singleton, so a later call changes the browser type and
        /// driver path for every caller of the parameterless CreateBrowser.
        /// </summary>
        public IWebBrowser CreateBrowser(BrowserTypes browserType, string driverPath, string initialUrl)
        {
            // update the context of this instance only
            _driverPath = driverPath;
            _browserType = browserType;
            // Logs only the file name of the driver: a path tools/driver.exe is logged as
            // driver.exe.
            _logger.LogInformation($"Using browser {browserType} with driver '{Path.GetFileName(_driverPath)}'");

            var webBrowser =
                new WebBrowser(
                    this,
                    _timerRegistry,
                    _processRegistry,
                    initialUrl,
                    _logger
                );

            return webBrowser;
        }

        /// <summary>
        /// Depends on an earlier call to the three-argument overload. Without one, it switches on
        /// the enum's default value with a null driver path.
        /// </summary>
        public SeldaFen.Automation.Win32.Web.IWebBrowser CreateBrowser()
        {
            switch (_browserType)
            {
                case BrowserTypes.Chrome:
                    return new ChromeWebBrowser(_driverPath, _windowHelper, _mouse, _keyboard);

                case BrowserTypes.Firefox:
                case BrowserTypes.Edge:
                    return new EdgeWebBrowser(_driverPath, _windowHelper, _mouse, _keyboard);

                // Any browser type without a case above throws a plain Exception naming the value.
                default:
                    throw new Exception($"Browser {_browserType} is not supported");
            }
        }

        /// <summary>
        /// Wraps a low-level web component in the script-facing IWebComponent and hands it the
        /// shared mouse and keyboard.
        /// </summary>
        public IWebComponent CreateWebComponent(SeldaFen.Automation.Win32.Web.IWebComponent webComponentInstance)
        {
            return new WebComponent(webComponentInstance, this, _mouse, _keyboard, _logger);
        }

        /// <summary>
        /// Builds a new Window on each call, so two calls with the same handle give two distinct
        /// wrapper objects.
        /// </summary>
        private IWindow CreateWindowInternal(IntPtr handle)
        {
            return new Window(handle, this, _windowHelper, _mouse, _keyboard, _logger);
        }




    }
}
