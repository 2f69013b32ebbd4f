using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Engine.OS.Win32.WindowsSession;
using MideZa.Core.Time;
using MideZa.HttpClients.Authentication;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Program = PrireVik.Engine.Program;
using PrireVik.Engine.DI;
using Stubs.Server;
using Tests.Scripts;
using WindowsHost;
using Xunit;

namespace Tests.EngineRuns
{
    /// <summary>
    /// The engine tests share the registry, the user's SID and the X display, and run apart from all others.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class EngineCollection
    {
        public const string Name = "Engine";
    }

    /// <summary>
    /// The engine as its start registers it, with its settings on the command line pointing every service at a
    /// stand-in server of its own; only the session's end is recorded instead of ending the test process.
    /// </summary>
    public sealed class EngineHost : IDisposable
    {
        private readonly string _hostDataFile = Path.GetTempFileName();
        private readonly HttpClient _http = new HttpClient();

        public EngineHost(string hostData = "{ }", Action<IServiceCollection> replace = null, params string[] settings)
        {
            File.WriteAllText(_hostDataFile, hostData);
            Server = new StubServer(0).Start();
            _http.BaseAddress = Server.BaseAddress;

            var services = new ServiceCollection()
                .AddEngineDependencies(Program.ReadConfiguration(Arguments(Server.BaseAddress.ToString(), _hostDataFile).Concat(settings).ToArray()))
                .AddSingleton<RecordingWindowsSession>()
                .AddSingleton<IWindowsSession>(provider => provider.GetRequiredService<RecordingWindowsSession>());
            replace?.Invoke(services);
            Services = services.BuildServiceProvider();
            Services.GetRequiredService<TokenManagerBootstrapper>().Bootstrap().GetAwaiter().GetResult();
        }

        public StubServer Server { get; }

        public ServiceProvider Services { get; }

        public RecordingWindowsSession Session => Get<RecordingWindowsSession>();

        public T Get<T>() => Services.GetRequiredService<T>();

        /// <summary>
        /// The command line that points each service of the settings file at <paramref name="url"/>.
        /// </summary>
        public static IEnumerable<string> Arguments(string url, string hostDataFile)
        {
            var services = new[] { "Accounts", "Applications", "ContentDelivery", "Environments", "FunctionalEvents", "SessionMetrics", "SessionRequests", "SystemConfiguration", "TechnicalEvents", "VirtualUserResults", "LoadTests" };
            return services.Select(service => $"--Services:{service}Url={url}")
                .Concat(new[] { $"--OpenIdConnectClient:Authority={url.TrimEnd('/')}", $"--Engine:HostDataFile={hostDataFile}", "--Logging:LogLevel:Default=Warning" });
        }

        public Task RunSession() => Program.RunSession(Services);

        public JToken Post(string path, object body) => Send(HttpMethod.Post, path, body);

        public JToken Put(string path, object body) => Send(HttpMethod.Put, path, body);

        public void PutFile(string path, byte[] content, string fileName)
        {
            var file = new ByteArrayContent(content);
            file.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            var form = new MultipartFormDataContent { { file, "file", fileName } };
            _http.PutAsync(path, form).GetAwaiter().GetResult().EnsureSuccessStatusCode();
        }

        /// <summary>
        /// What the stand-in holds at <paramref name="path"/> (an empty array when it holds nothing).
        /// </summary>
        public JArray Items(string path)
        {
            var response = _http.GetAsync(path).GetAwaiter().GetResult();
            var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            if (!response.IsSuccessStatusCode)
                return new JArray();
            var token = JToken.Parse(text);
            return token as JArray ?? new JArray(token);
        }

        /// <summary>
        /// The items at <paramref name="path"/>, once there are at least <paramref name="count"/> (the engine reports some results in the background).
        /// </summary>
        public JArray WaitForItems(string path, int count = 1, int timeoutSeconds = 30)
        {
            var end = DateTime.UtcNow.AddSeconds(timeoutSeconds);
            var items = Items(path);
            while (items.Count < count && DateTime.UtcNow < end)
            {
                Thread.Sleep(200);
                items = Items(path);
            }

            return items;
        }

        /// <summary>
        /// An account for this machine's user, as the session stand-in names it.
        /// </summary>
        public Guid SeedAccount(int state = 1)
        {
            var accountId = Guid.NewGuid();
            var session = Get<IWindowsSession>();
            Post("api/accounts", new { accountId, username = session.UserName, domainId = session.Domain, state });
            return accountId;
        }

        /// <summary>
        /// An environment whose schedule runs the given applications once, and a launcher's session request of the
        /// account for it (the server's answer to the engine's question for the account's expected session request),
        /// which the session services already see when <paramref name="serverSeesSession"/>.
        /// </summary>
        public Guid SeedLauncherSession(Guid accountId, Guid[] applicationIds, bool serverSeesSession = true, object environmentProperties = null, object connectionStartTime = null, Guid? requestId = null)
        {
            var environmentId = Guid.NewGuid();
            var scheduleId = Guid.NewGuid();
            var sessionRequestId = requestId ?? Guid.NewGuid();
            Post("api/environments", new { environmentId, name = "Lab " + environmentId, properties = environmentProperties, schedule = new { scheduleId, environmentId } });
            Post("api/schedules", new { scheduleId, environmentId, isEnabled = applicationIds.Length > 0, repeatCount = 1, isRepeatEnabled = true });
            foreach (var appId in applicationIds)
                Post($"api/schedules/{scheduleId}/configurations", new { appId, scriptId = appId, isEnabled = true });

            var request = new { requestId = sessionRequestId, environmentId, scheduleId, accountId, state = 5, testType = 1, launcherName = "launcher-1", connectionStartTime = connectionStartTime ?? DateTime.UtcNow };
            Post($"api/environments/{environmentId}/sessionRequests", request);
            Put($"api/accounts/{accountId}/expectedSessionRequest", request);
            if (serverSeesSession)
                Post($"api/environments/{environmentId}/sessions", new { sessionId = sessionRequestId, environmentId, scheduleId });
            return sessionRequestId;
        }

        /// <summary>
        /// A Windows application whose compiled script the stand-in serves, with no parameter values.
        /// </summary>
        public Guid SeedApplication(string script, string commandLine = "xmessage")
        {
            var applicationId = Guid.NewGuid();
            Post("api/applications", new { applicationId, name = "App " + applicationId, applicationType = 1, commandLine });
            PutFile($"api/scripts/{applicationId}", ScriptAssemblies.Compile(script), "script.dll");
            Put($"api/scripts/{applicationId}/parameterValues/runTime", new object[0]);
            return applicationId;
        }

        private JToken Send(HttpMethod method, string path, object body)
        {
            var json = JsonConvert.SerializeObject(body, new JsonSerializerSettings { DateFormatString = "o", Culture = CultureInfo.InvariantCulture });
            var response = _http.SendAsync(new HttpRequestMessage(method, path) { Content = new StringContent(json, Encoding.UTF8, "application/json") }).GetAwaiter().GetResult();
            response.EnsureSuccessStatusCode();
            var text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            return text == "" ? null : JToken.Parse(text);
        }

        public void Dispose()
        {
            Services.Dispose();
            Server.Dispose();
            _http.Dispose();
            File.Delete(_hostDataFile);
        }
    }

    /// <summary>
    /// The session of the Windows host stand-in, whose end (exit, log off, restart) is recorded instead of ending
    /// the test process; the session stops running there, as when the process ends.
    /// </summary>
    public sealed class RecordingWindowsSession : IWindowsSession
    {
        private readonly IWindowsSession _session;
        private readonly IServiceProvider _services;

        public RecordingWindowsSession(WindowsSession machineSession, HostData hostData, ILogger<WindowsSession> logger, IServiceProvider services)
        {
            _session = new WindowsSessionStandIn(machineSession, hostData, logger);
            _services = services;
        }

        public List<string> Ends { get; } = new List<string>();

        public string Domain => _session.Domain;
        public string UserName => _session.UserName;
        public string Fqdn => _session.Fqdn;
        public string HostName => _session.HostName;
        public string OperatingSystem => _session.OperatingSystem;
        public CultureInfo Locale => _session.Locale;
        public DisplayInfo Display => _session.Display;
        public RemoteSessionInfo RemoteSession => _session.RemoteSession;
        public bool IsWindows7 => _session.IsWindows7;

        public void Restart() => End(nameof(Restart));
        public void Exit() => End(nameof(Exit));
        public void Logoff() => End(nameof(Logoff));

        private void End(string how)
        {
            Ends.Add(how);
            _services.GetRequiredService<Engine.BusinessLogic.SessionManagement.ISessionManagement>().IsSessionRunning = false;
        }
    }

    /// <summary>
    /// A clock that moves a minute and a second on at each reading, so that a minute's wait ends at the next look.
    /// </summary>
    public sealed class HurriedClock : ITimeService
    {
        private DateTime _now = DateTime.UtcNow;

        public DateTime GetCurrentTime()
        {
            lock (this)
            {
                _now = _now.AddSeconds(61);
                return _now;
            }
        }
    }
}
