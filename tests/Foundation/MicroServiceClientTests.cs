using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using MideZa.Core.Exceptions;
using MideZa.Core.MicroServiceClients;
using MideZa.HttpClients;
using MideZa.HttpClients.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Tests.Foundation
{
    public class MicroServiceClientTests
    {
        public class Item
        {
            public string Name { get; set; }
        }

        /// <summary>
        /// The client as a host wires it: configuration, AddDefaultMicroserviceClient, the token bootstrapper.
        /// </summary>
        public static async Task<IServiceProvider> Wire(string baseUrl, IDictionary<string, string> more = null, Action<IServiceCollection, IConfiguration> register = null)
        {
            var settings = new Dictionary<string, string>
            {
                ["TokenManager:ClientCredentials:ClientId"] = "engine",
                ["TokenManager:ClientCredentials:ClientSecret"] = "secret",
                ["TokenManager:ClientCredentials:Scope"] = "api",
                ["OpenIdConnectClient:Authority"] = baseUrl,
                ["OpenIdConnectClient:RetryPolicy:MaxRetries"] = "2",
                ["OpenIdConnectClient:RetryPolicy:DelayInMs"] = "1",
                ["OpenIdConnectClient:RetryPolicy:RetryJitterInMs"] = "1",
                ["OpenIdConnectClient:RetryPolicy:ExponentialDelayBase"] = "2",
                ["MicroserviceClient:RetryPolicy:MaxRetries"] = "2",
                ["MicroserviceClient:RetryPolicy:DelayInMs"] = "1",
                ["MicroserviceClient:RetryPolicy:RetryJitterInMs"] = "1",
                ["MicroserviceClient:RetryPolicy:ExponentialDelayBase"] = "2",
                ["MicroserviceClient:Logging:WarningThresholdInMilliseconds"] = "5000",
            };
            foreach (var pair in more ?? new Dictionary<string, string>())
                settings[pair.Key] = pair.Value;

            var configuration = new ConfigurationBuilder().AddInMemoryCollection(settings).Build();
            var services = new ServiceCollection().AddLogging().AddSingleton<IConfiguration>(configuration);
            services.AddDefaultMicroserviceClient(configuration);
            register?.Invoke(services, configuration);
            var provider = services.BuildServiceProvider();
            await provider.GetRequiredService<TokenManagerBootstrapper>().Bootstrap();
            return provider;
        }

        [Fact]
        public async Task CreatesAndReadsBackWithItsToken_AndAMissingItemReadsAsNull()
        {
            string stored = null;
            using (var server = new LoopbackServer((request, body) =>
                   {
                       if (request.HttpMethod == "POST")
                       {
                           stored = body;
                           return LoopbackServer.Reply.Json(201, "{\"id\":\"7\"}", "/api/items/7");
                       }

                       return request.Url.AbsolutePath == "/api/items/7" ? LoopbackServer.Reply.Json(200, stored) : LoopbackServer.Reply.Json(404, "");
                   }))
            {
                var client = (await Wire(server.BaseUrl)).GetRequiredService<IMicroServiceClient>();
                var baseUri = new Uri(server.BaseUrl);

                var created = await client.Create(new Uri(baseUri, "api/items"), new Item { Name = "first" });
                var read = await client.Get<Item>(new Uri(baseUri, created.Location.OriginalString));
                var missing = await client.Get<Item>(new Uri(baseUri, "api/items/8"));

                Assert.Equal("/api/items/7", created.Location.OriginalString);
                Assert.Equal("first", read.Name);
                Assert.Null(missing);
                Assert.All(server.Requests, line => Assert.EndsWith("Bearer " + LoopbackServer.Token, line));
            }
        }

        [Fact]
        public async Task RetriesAServiceThatIsUnavailable()
        {
            var calls = 0;
            using (var server = new LoopbackServer((request, body) =>
                       ++calls < 3 ? LoopbackServer.Reply.Json(503, "busy") : LoopbackServer.Reply.Json(200, "{\"name\":\"late\"}")))
            {
                var client = (await Wire(server.BaseUrl)).GetRequiredService<IMicroServiceClient>();

                var read = await client.Get<Item>(new Uri(server.BaseUrl + "/api/items/1"));

                Assert.Equal("late", read.Name);
                Assert.Equal(3, calls);
            }
        }

        [Fact]
        public async Task WaitsAsTheConfiguredDelayBase()
        {
            var calls = 0;
            using (var server = new LoopbackServer((request, body) => ++calls < 2 ? LoopbackServer.Reply.Json(503, "busy") : LoopbackServer.Reply.Json(200, "{}")))
            {
                var more = new Dictionary<string, string> { ["MicroserviceClient:RetryPolicy:DelayInMs"] = "100", ["MicroserviceClient:RetryPolicy:ExponentialDelayBase"] = "3" };
                var client = (await Wire(server.BaseUrl, more)).GetRequiredService<IMicroServiceClient>();
                var watch = Stopwatch.StartNew();

                await client.Get<Item>(new Uri(server.BaseUrl + "/api/items/1"));

                Assert.True(watch.ElapsedMilliseconds >= 300, $"{watch.ElapsedMilliseconds} ms");
            }
        }

        [Theory]
        [InlineData(400, typeof(BadRequestException))]
        [InlineData(409, typeof(BadRequestException))]
        [InlineData(500, typeof(InternalServerErrorException))]
        public async Task MapsAnErrorAnswerToItsException(int status, Type expected)
        {
            using (var server = new LoopbackServer((request, body) => LoopbackServer.Reply.Json(status, "refused")))
            {
                var client = (await Wire(server.BaseUrl)).GetRequiredService<IMicroServiceClient>();

                var error = await Record.ExceptionAsync(() => client.Update(new Uri(server.BaseUrl + "/api/items/1"), new Item()));

                Assert.IsType(expected, error);
                Assert.Contains("refused", error.Message);
                if (error is BadRequestException badRequest)
                    Assert.Equal(status, badRequest.StatusCode);
            }
        }
    }
}
