// Stand-in for the Windows host: the one place where a start on a machine that isn't Windows registers the
// stand-ins in place of 003's Windows classes.
namespace WindowsHost
{
    using System.Runtime.InteropServices;
    using System.Security.Principal;

    using Engine.OS.Win32.EventReader;
    using Engine.OS.Win32.WindowsIdentityService;
    using Engine.OS.Win32.WindowsSession;
    using Engine.OS.Win32.WMI;

    using Microsoft.Extensions.DependencyInjection;

    public static class ServiceCollectionExtensions
    {
        /// <summary>
        /// Registers the session, WMI and event log stand-ins in place of 003's WindowsSession, WmiQueryServiceFactory
        /// and WindowsEventReader, answering from this machine and from the data file (a path, or null for none), and
        /// gives the user the security identifier of its Unix user id. 003's other classes (the registry reader among
        /// them) are registered as on Windows.
        /// </summary>
        public static IServiceCollection AddWindowsHostStandIn(this IServiceCollection services, string dataFile)
        {
            WindowsIdentityService.UserSid = new SecurityIdentifier($"S-1-22-1-{getuid()}");

            return services
                .AddSingleton(new HostData(dataFile))
                .AddSingleton<WindowsSession>()
                .AddSingleton<IWindowsSession, WindowsSessionStandIn>()
                .AddSingleton<IWmiQueryServiceFactory, WmiQueryServiceFactoryStandIn>()
                .AddSingleton<IWindowsEventReader, WindowsEventReaderStandIn>();
        }

        [DllImport("libc")]
        private static extern uint getuid();
    }
}
