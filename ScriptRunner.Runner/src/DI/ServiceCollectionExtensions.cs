/*
 * Registers the runner's services with a Microsoft.Extensions.DependencyInjection container so
 * they can be resolved by interface. AddDomainDependencies is the public entry point. It first
 * calls the private AddOperatingSystemDependencies, which adds the Windows-facing wrappers for
 * registry, file system, windows, tokens, processes, input dispatch, keyboard and mouse. It then
 * chains the logging, time, reporting, script execution, registry, factory and guard services.
 * Every registration is a singleton, so each provider built from this collection shares one
 * instance of each service among all its consumers.
 */
using SeldaFen.Automation.Win32.Helpers;
using Microsoft.Extensions.DependencyInjection;
using ScriptRunner.Logging.Interfaces;
using ScriptRunner.OS.Win32.ComponentHelpers;
using ScriptRunner.OS.Win32.FileSystemWrapper;
using ScriptRunner.OS.Win32.Process;
using ScriptRunner.OS.Win32.RegistryWrapper;
using ScriptRunner.OS.Win32.Win32;
using ScriptRunner.Runner.Factories;
using ScriptRunner.Runner.Logging;
using ScriptRunner.Runner.ScriptComponents;
using ScriptRunner.Runner.ScriptGuard;
using ScriptRunner.Runner.ScriptRunning;
using ScriptRunner.Runner.Services;
using ScriptRunner.Runner.Timers;
using System;
using SeldaFen.Engine.ScriptBase.Components;

namespace ScriptRunner.Runner.DI
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddDomainDependencies(this IServiceCollection services)
        {
            // The null check on services is inside AddOperatingSystemDependencies. Calling this on
            // null therefore throws ArgumentNullException before anything is registered.
            return services.AddOperatingSystemDependencies()
                .AddSingleton<ILogger, Logger>()
                .AddSingleton<ITimeService, UtcTimeService>()
                .AddSingleton<IResultsReportingService, ResultsReportingService>()
                .AddSingleton<IAppScriptExecutionService, AppScriptExecutionService>()
                .AddSingleton<IScriptRunner, ScriptRunning.ScriptRunner>()
                .AddSingleton<IProcessRegistry, ProcessRegistry>()
                .AddSingleton<ITimerRegistry, TimerRegistry>()
                .AddSingleton<IComponentFactory, ComponentFactory>()
                .AddSingleton<IScriptGuard, ScriptGuard.ScriptGuard>();
        }

        /// <summary>
        /// This is private, so the OS wrappers are only added as part of AddDomainDependencies.
        /// ComponentFactory, registered there, depends on several of them.
        /// </summary>
        private static IServiceCollection AddOperatingSystemDependencies(this IServiceCollection services)
        {
            if (services == null)
                throw new ArgumentNullException(nameof(services));
            
            return services
                .AddSingleton<IRegistryWrapper, RegistryWrapper>()
                .AddSingleton<IFileSystemWrapper, FileSystemWrapper>()
                .AddSingleton<IWindowHelper, WindowHelper>()
                .AddSingleton<ITokenHelper, TokenHelper>()
                .AddSingleton<IProcessFactory, ProcessFactory>()
                .AddSingleton<IWindowsInputMessageDispatcher, WindowsInputMessageDispatcher>()
                .AddSingleton<IKeyboard, Keyboard>()
                .AddSingleton<IMouse, Mouse>();
        }
    }
}
