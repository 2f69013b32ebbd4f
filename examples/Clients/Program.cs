using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MideZa.HttpClients;
using MideZa.HttpClients.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using SeldaFen.Accounts.Accounts;
using SeldaFen.Accounts.Clients.Accounts;
using SeldaFen.Accounts.DI.Setup;
using SeldaFen.Applications.Applications;
using SeldaFen.Applications.Clients.Applications;
using SeldaFen.Applications.DI.Setup;
using SeldaFen.ContentDelivery.Clients.Contents;
using SeldaFen.ContentDelivery.Contents;
using SeldaFen.ContentDelivery.DI.Setup;
using SeldaFen.Environments.DI.Setup;
using SeldaFen.Environments.Environments;
using SeldaFen.FunctionalEvents;
using SeldaFen.FunctionalEvents.Clients.FunctionalEvents;
using SeldaFen.FunctionalEvents.DI.Setup;
using SeldaFen.FunctionalEvents.FunctionalEvents;
using SeldaFen.LoadTests.Client;
using SeldaFen.LoadTests.Contract;
using SeldaFen.LoadTests.Contract.TestRuns;
using SeldaFen.SessionMetrics.Clients.Latencies;
using SeldaFen.SessionMetrics.DI.Setup;
using SeldaFen.SessionMetrics.Latencies;
using SeldaFen.SessionRequests.Clients.Requests;
using SeldaFen.SessionRequests.DI.Setup;
using SeldaFen.SessionRequests.Dtos.Requests;
using SeldaFen.SystemConfiguration.Clients.Licenses;
using SeldaFen.SystemConfiguration.Clients.Time;
using SeldaFen.SystemConfiguration.DI.Setup;
using SeldaFen.TechnicalEvents;
using SeldaFen.TechnicalEvents.Clients.TechnicalEvents;
using SeldaFen.TechnicalEvents.DI.Setup;
using SeldaFen.TechnicalEvents.TechnicalEvents;
using SeldaFen.TechnicalEvents.TechnicalEvents.Properties;
using SeldaFen.VirtualUserResults.Clients.Sessions;
using SeldaFen.VirtualUserResults.DI.Setup;
using IEnvironmentsClient = SeldaFen.Environments.Clients.Environments.IEnvironmentsClient;
using NewSession = SeldaFen.VirtualUserResults.Dtos.Sessions.NewSession;

namespace Examples.Clients
{
    /// <summary>
    /// Wires the service clients as a host does and, against the server named in <c>appsettings.json</c> (the
    /// stand-in <c>stubs/Server</c>), creates something with each client part and prints what it reads back.
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var configuration = new ConfigurationBuilder()
                .AddJsonFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.json"))
                .AddCommandLine(args)
                .Build();

            using (var services = BuildServices(configuration))
            {
                await services.GetRequiredService<TokenManagerBootstrapper>().Bootstrap();

                var accounts = services.GetRequiredService<IAccountsClient>();
                var accountId = (await accounts.CreateAccount(new NewAccount { Username = "user1", DomainId = "example.local", Password = "secret" })).Resource.AccountId;
                Print("Accounts", await accounts.GetAccountById(accountId), a => $"{a.AccountId} {a}");

                var applications = services.GetRequiredService<IApplicationsClient>();
                var applicationId = (await applications.CreateApplication(new NewApplication { Name = "Notepad", CommandLine = "notepad.exe" })).Resource.ApplicationId;
                Print("Applications", await applications.GetApplicationById(applicationId), a => $"{a.ApplicationId} {a.Name} ({a.CommandLine})");

                var contents = services.GetRequiredService<IContentsClient>();
                var contentId = (await contents.CreateContent(new NewContent { ContentType = ContentTypes.Log, FileName = "run.log", ContentBytes = Encoding.UTF8.GetBytes("started") })).Resource.ContentId;
                Print("ContentDelivery", await contents.GetContentById(contentId), c => $"{c.ContentId} {c.FileName}: {Encoding.UTF8.GetString(c.ContentBytes)}");

                var environments = services.GetRequiredService<IEnvironmentsClient>();
                var environmentId = (await environments.Create(new NewEnvironment { Name = "Lab", Description = "example environment" })).EnvironmentId;
                Print("Environments", await environments.GetById(environmentId), e => $"{e.EnvironmentId} {e.Name} ({e.Description})");

                var functionalEvents = services.GetRequiredService<IFunctionalEventClient>();
                var eventId = (await functionalEvents.CreateFunctionalEvent(new NewFunctionalEvent { EventType = FunctionalEventTypes.ScriptEvent, Created = DateTime.UtcNow, Title = "Script event", EnvironmentId = environmentId })).Resource.EventId;
                Print("FunctionalEvents", await functionalEvents.GetFunctionalEventById(eventId), e => $"{e.EventId} {e.EventType} '{e.Title}' ({e.EventType.GetDefaultTitle()})");

                var latencies = services.GetRequiredService<ILatencyClient>();
                var sessionId = Guid.NewGuid();
                var latencyId = (await latencies.AddLatency(sessionId, new NewLatency { Value = 12.5, ValueMax = 30, Timestamp = DateTime.UtcNow })).Resource.LatencyId;
                Print("SessionMetrics", await latencies.GetLatency(latencyId), l => $"{l.LatencyId} session {l.SessionId}: {l.Value} ms (max {l.ValueMax} ms)");

                var sessionRequests = services.GetRequiredService<ISessionRequestsService>();
                var requestId = (await sessionRequests.CreateSessionRequest(new NewSessionRequest { ScheduleId = Guid.NewGuid(), AccountId = accountId, TestType = TestTypes.Application }, environmentId)).Resource.RequestId;
                Print("SessionRequests", await sessionRequests.GetSessionRequestById(requestId), r => $"{r.RequestId} environment {r.EnvironmentId}, account {r.AccountId}, {r.TestType}");

                var serverTime = await services.GetRequiredService<IServerTimeClient>().GetServerTime();
                var licence = await services.GetRequiredService<ILicenseClient>().GetLicenseValidationState();
                Print("SystemConfiguration", serverTime, t => $"server time {t.CurrentTimeUtc:O}, licence {licence.State}");

                var technicalEvents = services.GetRequiredService<ITechnicalEventsClient>();
                var technicalEventId = (await technicalEvents.CreateTechnicalEvent(new NewTechnicalEvent { EventType = TechnicalEventTypes.WorkerWarning, Title = "Worker warning", Timestamp = DateTime.UtcNow, Properties = new NewTechnicalEventProperty[0] })).Resource.EventId;
                Print("TechnicalEvents", await technicalEvents.GetTechnicalEventById(technicalEventId), e => $"{e.EventId} {e.EventType} '{e.Title}'");

                var sessions = services.GetRequiredService<ISessionsService>();
                await sessions.AddSessionByEnvironment(environmentId, new NewSession { SessionId = sessionId, ScheduleId = Guid.NewGuid() });
                Print("VirtualUserResults", await sessions.GetSessionById(sessionId), s => $"{s.SessionId} environment {s.EnvironmentId}, schedule {s.ScheduleId}");

                var testRuns = services.GetRequiredService<ITestRunService>();
                var testRunId = await testRuns.Create(new NewTestRun { Comment = "example run" }, CancellationToken.None);
                Print("LoadTests", await testRuns.Get(testRunId, TestRunIncludeOptions.None, CancellationToken.None), t => $"{t.Id} '{t.Comment}' {t.State}");
            }
        }

        /// <summary>
        /// The clients as a host registers them: the default micro service client, each part's dependencies and the load-test client.
        /// </summary>
        public static ServiceProvider BuildServices(IConfiguration configuration)
        {
            var services = new ServiceCollection()
                .AddSingleton(configuration)
                .AddLogging()
                .AddDefaultMicroserviceClient(configuration)
                .AddAccountsClientDependencies()
                .AddApplicationsClientDependencies()
                .AddContentDeliveryClientDependencies()
                .AddEnvironmentsClientDependencies()
                .AddFunctionalEventsClientDependencies()
                .AddSessionMetricsClientDependencies()
                .AddSessionRequestsClientDependencies()
                .AddSystemConfigurationClientDependencies()
                .AddTechnicalEventsClientDependencies()
                .AddVirtualUserResultsClientDependencies()
                .AddLoadTestClient(configuration);

            return services.BuildServiceProvider();
        }

        private static void Print<T>(string part, T item, Func<T, string> describe) where T : class =>
            Console.WriteLine($"{part,-20} {(item == null ? "(nothing read back)" : describe(item))}");
    }
}
