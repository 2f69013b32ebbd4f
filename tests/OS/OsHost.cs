using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Engine.OS.Win32.Latency;
using Engine.OS.Win32.LoginTimes;
using Engine.OS.Win32.Process;
using Engine.OS.Win32.RegistryReader;
using Engine.OS.Win32.WindowsIdentityService;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using WindowsHost;
using Xunit;

namespace Tests.OS
{
    /// <summary>
    /// The OS tests share the registry, SESSIONNAME and the user's SID, and run apart from all others: under Mono,
    /// 003's ProcessReader throws when a process ends while it lists the processes (other tests start many).
    /// </summary>
    [CollectionDefinition("OS", DisableParallelization = true)]
    public class OsCollection
    {
    }

    public sealed class LogSink
    {
        public ConcurrentQueue<string> Messages { get; } = new ConcurrentQueue<string>();

        public int Count(string message) => Messages.Count(m => m == message);
    }

    public sealed class SinkLogger<T> : ILogger<T>
    {
        private readonly LogSink _sink;

        public SinkLogger(LogSink sink) => _sink = sink;

        public IDisposable BeginScope<TState>(TState state) => null;

        public bool IsEnabled(LogLevel logLevel) => true;

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
            => _sink.Messages.Enqueue(formatter(state, exception));
    }

    /// <summary>003's classes joined as the engine's start joins them on a machine that isn't Windows, over a data file.</summary>
    public sealed class OsHost : IDisposable
    {
        private readonly string _dataFile = Path.GetTempFileName();

        public OsHost(string data)
        {
            File.WriteAllText(_dataFile, data);
            Services = new ServiceCollection()
                .AddSingleton(Log)
                .AddSingleton(typeof(ILogger<>), typeof(SinkLogger<>))
                .AddSingleton<IWindowsRegistryReader, WindowsRegistryReader>()
                .AddSingleton<IProcessReader, ProcessReader>()
                .AddSingleton<ILoginTimesReader, LoginTimesReader>()
                .AddSingleton<ILatencyMeasuringServiceFactory, LatencyMeasuringServiceFactory>()
                .AddWindowsHostStandIn(_dataFile)
                .BuildServiceProvider();
        }

        public LogSink Log { get; } = new LogSink();

        public ServiceProvider Services { get; }

        public T Get<T>() => Services.GetRequiredService<T>();

        /// <summary>The registry key of the user's group policy state, which 003 reads the group policy times from.</summary>
        public static string GroupPolicyPath => $@"SOFTWARE\Microsoft\Windows\CurrentVersion\Group Policy\State\{WindowsIdentityService.UserSid.Value}";

        /// <summary>Writes the start and end of a group policy extension, given in seconds after the connection.</summary>
        public static void WriteGroupPolicyTimes(DateTime connection, double startSeconds, double endSeconds)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(GroupPolicyPath + @"\Extension-List\{00000000-0000-0000-0000-000000000000}"))
            {
                foreach (var (name, seconds) in new[] { ("StartTime", startSeconds), ("EndTime", endSeconds) })
                {
                    var fileTime = connection.AddSeconds(seconds).ToFileTimeUtc();
                    key.SetValue(name + "Lo", unchecked((int)fileTime));
                    key.SetValue(name + "Hi", (int)(fileTime >> 32));
                }
            }
        }

        /// <summary>A copy of sleep in a new temporary folder, under a name that no other process has.</summary>
        public static string NamedCopyOfSleep(string prefix)
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var program = Path.Combine(folder, prefix + Guid.NewGuid().ToString("N").Substring(0, 8));
            File.Copy("/bin/sleep", program);
            System.Diagnostics.Process.Start("chmod", "+x " + program).WaitForExit();
            return program;
        }

        public void Dispose()
        {
            Services.Dispose();
            File.Delete(_dataFile);
        }
    }
}
