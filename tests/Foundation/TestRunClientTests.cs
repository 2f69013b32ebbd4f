using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SeldaFen.LoadTests.Client;
using SeldaFen.LoadTests.Contract;
using SeldaFen.LoadTests.Contract.Pagination;
using SeldaFen.LoadTests.Contract.TestRuns;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Tests.Foundation
{
    public class TestRunClientTests
    {
        private static async Task<ITestRunService> Wire(LoopbackServer server)
        {
            var provider = await MicroServiceClientTests.Wire(server.BaseUrl, new Dictionary<string, string> { ["Services:LoadTestsUrl"] = server.BaseUrl + "/api" },
                                                              (services, configuration) => services.AddLoadTestClient(configuration));
            return provider.GetRequiredService<ITestRunService>();
        }

        [Fact]
        public async Task CreatesATestRunAndListsTheRunningOnes()
        {
            var id = Guid.NewGuid();
            using (var server = new LoopbackServer((request, body) => request.HttpMethod == "POST"
                       ? LoopbackServer.Reply.Json(201, $"\"{id}\"", $"/api/test-run/{id}")
                       : LoopbackServer.Reply.Json(200, $"{{\"items\":[{{\"id\":\"{id}\",\"state\":2}}],\"offset\":0,\"totalCount\":1}}")))
            {
                var client = await Wire(server);

                var created = await client.Create(new NewTestRun { Comment = "nightly" }, CancellationToken.None);
                var running = await client.GetList(new[] { TestState.RampingUp, TestState.Running }, null,
                                                   PaginationOptions.Create(TestRunSortKey.Started, SortDirection.Descending, 10), TestRunIncludeOptions.None, CancellationToken.None);

                Assert.Equal(id, created);
                Assert.Equal(TestState.Running, running.Items.Single().State);
                Assert.Equal(1, running.TotalCount);
                var list = server.Requests.Last();
                Assert.StartsWith("GET /api/test-run/?states=RampingUp&states=Running&direction=Descending&count=10", list);
                Assert.Contains("orderBy=Started", list);
            }
        }

        [Fact]
        public async Task ASecondActiveRunAndAMissingRunTakeTheContractsErrors()
        {
            using (var server = new LoopbackServer((request, body) => LoopbackServer.Reply.Json(request.HttpMethod == "POST" && request.Url.AbsolutePath.EndsWith("events/") ? 404 : 409, "")))
            {
                var client = await Wire(server);

                await Assert.ThrowsAsync<InvalidOperationException>(() => client.Create(new NewTestRun(), CancellationToken.None));
                await Assert.ThrowsAsync<SeldaFen.LoadTests.Contract.Exceptions.NotFoundException>(() => client.TriggerEvent(Guid.NewGuid(), new NewTestRunEvent(), CancellationToken.None));
            }
        }
    }
}
