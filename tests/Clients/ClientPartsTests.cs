using System;
using System.Text;
using System.Threading.Tasks;
using SeldaFen.Accounts.Accounts;
using SeldaFen.Accounts.Clients.Accounts;
using SeldaFen.Applications.Applications;
using SeldaFen.Applications.Clients.Applications;
using SeldaFen.ContentDelivery.Clients.Contents;
using SeldaFen.ContentDelivery.Contents;
using SeldaFen.Environments.Environments;
using SeldaFen.FunctionalEvents;
using SeldaFen.FunctionalEvents.Clients.FunctionalEvents;
using SeldaFen.FunctionalEvents.FunctionalEvents;
using SeldaFen.SessionMetrics.Clients.Latencies;
using SeldaFen.SessionMetrics.Latencies;
using SeldaFen.SessionRequests.Clients.AppExecutions;
using SeldaFen.SessionRequests.Clients.Requests;
using SeldaFen.SessionRequests.Dtos.AppExecutions;
using SeldaFen.SessionRequests.Dtos.Requests;
using SeldaFen.SystemConfiguration.Clients.Licenses;
using SeldaFen.SystemConfiguration.Clients.Time;
using SeldaFen.SystemConfiguration.Licenses;
using SeldaFen.TechnicalEvents;
using SeldaFen.TechnicalEvents.Clients.TechnicalEvents;
using SeldaFen.TechnicalEvents.TechnicalEvents;
using SeldaFen.TechnicalEvents.TechnicalEvents.Properties;
using SeldaFen.VirtualUserResults.Clients.Sessions;
using Xunit;
using IEnvironmentsClient = SeldaFen.Environments.Clients.Environments.IEnvironmentsClient;
using NewSession = SeldaFen.VirtualUserResults.Dtos.Sessions.NewSession;

namespace Tests.Clients
{
    /// <summary>
    /// Each client part, registered through its own DI entry point, creates something on the stand-in and reads it back.
    /// </summary>
    [Collection(StandInCollection.Name)]
    public class ClientPartsTests
    {
        private readonly StandInFixture _standIn;

        public ClientPartsTests(StandInFixture standIn)
        {
            _standIn = standIn;
        }

        [Fact]
        public async Task Accounts_CreatedAccountIsReadByIdAndByDomainAndUsername()
        {
            var accounts = _standIn.Get<IAccountsClient>();
            var accountId = (await accounts.CreateAccount(new NewAccount { Username = "tester", DomainId = "lab.local", Password = "pw" })).Resource.AccountId;
            var corpAccountId = (await accounts.CreateAccount(new NewAccount { Username = "tester", DomainId = "corp", Password = "pw" })).Resource.AccountId;

            Assert.Equal("tester@lab.local", (await accounts.GetAccountById(accountId)).ToString());
            Assert.Equal(accountId, (await accounts.GetAccountByDomainAndUsername("lab.local", "tester", null)).AccountId);
            Assert.Equal(corpAccountId, (await accounts.GetAccountByDomainAndUsername("corp", "tester", null)).AccountId);
        }

        [Fact]
        public async Task Applications_CreatedApplicationIsReadBack()
        {
            var applications = _standIn.Get<IApplicationsClient>();
            var applicationId = (await applications.CreateApplication(new NewApplication { Name = "Calc", CommandLine = "calc.exe" })).Resource.ApplicationId;

            var application = await applications.GetApplicationById(applicationId);

            Assert.Equal(("Calc", "calc.exe"), (application.Name, application.CommandLine));
        }

        [Fact]
        public async Task ContentDelivery_CreatedContentIsReadBackWithItsBytes()
        {
            var contents = _standIn.Get<IContentsClient>();
            var bytes = Encoding.UTF8.GetBytes("log line");
            var contentId = (await contents.CreateContent(new NewContent { ContentType = ContentTypes.Log, FileName = "a.log", ContentBytes = bytes })).Resource.ContentId;

            var content = await contents.GetContentById(contentId);

            Assert.Equal("a.log", content.FileName);
            Assert.Equal(bytes, content.ContentBytes);
        }

        [Fact]
        public async Task Environments_CreatedEnvironmentIsReadBack()
        {
            var environments = _standIn.Get<IEnvironmentsClient>();
            var environmentId = (await environments.Create(new NewEnvironment { Name = "Lab" })).EnvironmentId;

            var environment = await environments.GetById(environmentId);

            Assert.Equal((environmentId, "Lab"), (environment.EnvironmentId, environment.Name));
        }

        [Fact]
        public async Task FunctionalEvents_CreatedEventIsReadBackAndDeletedWithItsTestRun()
        {
            var events = _standIn.Get<IFunctionalEventClient>();
            var testRunId = Guid.NewGuid();
            var eventId = (await events.CreateFunctionalEvent(new NewFunctionalEvent { EventType = FunctionalEventTypes.AccountDisabled, Created = DateTime.UtcNow, Title = "disabled", TestRunId = testRunId })).Resource.EventId;

            var functionalEvent = await events.GetFunctionalEventById(eventId);
            await events.DeleteByTestRun(testRunId);

            Assert.Equal((FunctionalEventTypes.AccountDisabled, "disabled"), (functionalEvent.EventType, functionalEvent.Title));
            Assert.Null(await events.GetFunctionalEventById(eventId));
        }

        [Fact]
        public async Task SessionMetrics_LatencyAddedToASessionIsReadBack()
        {
            var latencies = _standIn.Get<ILatencyClient>();
            var sessionId = Guid.NewGuid();
            Assert.Empty(await latencies.GetLatenciesBySession(sessionId));
            var latencyId = (await latencies.AddLatency(sessionId, new NewLatency { Value = 42, Timestamp = DateTime.UtcNow })).Resource.LatencyId;

            var latency = await latencies.GetLatency(latencyId);

            Assert.Equal((sessionId, 42.0), (latency.SessionId, latency.Value));
            Assert.Empty(await latencies.GetLatenciesBySession(Guid.NewGuid()));
        }

        [Fact]
        public async Task SessionRequests_SessionRequestAndItsAppExecutionAreReadBack()
        {
            var requests = _standIn.Get<ISessionRequestsService>();
            var environmentId = Guid.NewGuid();
            var requestId = (await requests.CreateSessionRequest(new NewSessionRequest { ScheduleId = Guid.NewGuid(), TestType = TestTypes.Load }, environmentId)).Resource.RequestId;
            var appExecutions = _standIn.Get<IAppExecutionsService>();
            var appId = Guid.NewGuid();
            var appExecutionId = (await appExecutions.AddAppExecutionBySession(requestId, new NewAppExecution { AppId = appId, ScriptId = appId })).Resource.AppExecutionId;

            var request = await requests.GetSessionRequestById(requestId);
            var appExecution = await appExecutions.GetAppExecutionById(appExecutionId);

            Assert.Equal((environmentId, TestTypes.Load), (request.EnvironmentId, request.TestType));
            Assert.Equal((requestId, appId), (appExecution.SessionRequestId, appExecution.AppId));
        }

        [Fact]
        public async Task SystemConfiguration_ReadsServerTimeAnUploadedLicenceAndALicenceThatIsNotValid()
        {
            var licenses = _standIn.Get<ILicenseClient>();
            var licenseId = await licenses.AddLicense(Encoding.UTF8.GetBytes("licence"), "lab.lic");

            var serverTime = await _standIn.Get<IServerTimeClient>().GetServerTime();
            var licence = await licenses.GetLicenseValidationState();

            Assert.InRange(serverTime.CurrentTimeUtc, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
            Assert.Equal(LicenseValidationStates.Invalid, licence.State);
            Assert.Equal(licenseId, (await licenses.GetLicenseById(licenseId)).LicenseId);
        }

        [Fact]
        public async Task TechnicalEvents_CreatedEventIsReadBackAndDeletedWhenOlder()
        {
            var events = _standIn.Get<ITechnicalEventsClient>();
            var eventId = (await events.CreateTechnicalEvent(new NewTechnicalEvent { EventType = TechnicalEventTypes.WorkerWarning, Timestamp = DateTime.UtcNow.AddHours(-1), Title = "slow", Properties = new NewTechnicalEventProperty[0] })).Resource.EventId;

            var technicalEvent = await events.GetTechnicalEventById(eventId);
            await events.DeleteTechnicalEvents(DateTime.UtcNow);

            Assert.Equal((TechnicalEventTypes.WorkerWarning, "slow"), (technicalEvent.EventType, technicalEvent.Title));
            Assert.Null(await events.GetTechnicalEventById(eventId));
        }

        [Fact]
        public async Task VirtualUserResults_SessionAddedToAnEnvironmentIsReadBack()
        {
            var sessions = _standIn.Get<ISessionsService>();
            var (environmentId, sessionId) = (Guid.NewGuid(), Guid.NewGuid());
            await sessions.AddSessionByEnvironment(environmentId, new NewSession { SessionId = sessionId });

            var session = await sessions.GetSessionById(sessionId);

            Assert.Equal((environmentId, sessionId), (session.EnvironmentId, session.SessionId));
        }
    }
}
