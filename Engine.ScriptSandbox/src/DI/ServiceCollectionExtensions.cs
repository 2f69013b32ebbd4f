/*
 * Registers the sandbox's services and Win32 helpers into a Microsoft dependency-injection
 * container. AddDependencies adds the component factory, process and timer registries, script
 * loader, runner and setup service, and maps the non-generic ILogger to the sandbox Logger. It
 * then chains into AddOperatingSystemDependencies for process creation, tokens, windows, file
 * system, registry, input dispatch, keyboard and mouse. Every registration is a singleton, so each
 * interface resolves to one shared instance per built provider, and ComponentFactory's mutable
 * browser state is seen by all its consumers.
 */
using Engine.ScriptSandbox.Factories;
using Engine.ScriptSandbox.Logging;
using Engine.ScriptSandbox.Timers;
using Engine.ScriptSandbox.ScriptRunning;
using System;

using SeldaFen.Engine.ScriptBase.Components;
using SeldaFen.Automation.Win32.Helpers;
using ScriptRunner.OS.Win32.ComponentHelpers;
using ScriptRunner.OS.Win32.FileSystemWrapper;
using ScriptRunner.OS.Win32.Process;
using ScriptRunner.OS.Win32.RegistryWrapper;
using ScriptRunner.OS.Win32.Win32;
using Engine.ScriptSandbox.Services;
using Engine.ScriptSandbox.ScriptComponents;
using Microsoft.Extensions.Logging;
using Engine.ScriptSandbox.Exceptions;
using Microsoft.Extensions.DependencyInjection;
using Engine.ScriptSandbox.Settings;

namespace Engine.ScriptSandbox.DI
{
    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Returns the same collection, so callers can keep chaining further registrations.
        /// </summary>
        public static IServiceCollection AddDependencies(this IServiceCollection services)
        {
            
            return services
                .AddSingleton<IProcessRegistry, Services.ProcessRegistry>()
                .AddSingleton<Factories.IComponentFactory, ComponentFactory>()
                .AddSingleton<ITimerRegistry, TimerRegistry>()
                .AddSingleton<IScriptLoader, ScriptLoader>()
                .AddSingleton<IScriptRunner, ScriptRunning.ScriptRunner>()
                .AddSingleton<IScriptSetupService, ScriptSetupService>()
                .AddSingleton<ILogger, Engine.ScriptSandbox.Logging.Logger>()
                .AddOperatingSystemDependencies();
                
        }

        /// <summary>
        /// Private, so these registrations are only added through AddDependencies.
        /// </summary>
        private static IServiceCollection AddOperatingSystemDependencies(this IServiceCollection services)
        {
            // A null collection throws ArgumentNullException naming the parameter.
            if (services == null)
            {
                throw new ArgumentNullException(nameof(services));
            }

            return services
                .AddSingleton<IProcessFactory, ProcessFactory>()
                .AddSingleton<ITokenHelper, TokenHelper>()
                .AddSingleton<IWindowHelper, WindowHelper>()
                .AddSingleton<IFileSystemWrapper, FileSystemWrapper>()
                .AddSingleton<IRegistryWrapper, RegistryWrapper>()
                .AddSingleton<IWindowsInputMessageDispatcher, WindowsInputMessageDispatcher>()
                .AddSingleton<IKeyboard, Keyboard>()
                .AddSingleton<IMouse, Mouse>();
        }
    }
}
