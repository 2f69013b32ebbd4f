using System;
using System.IO;
using System.Linq;
using Program = Examples.Clients.Program;
using MideZa.HttpClients.Authentication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Stubs.Server;
using Xunit;

namespace Tests.Clients
{
    /// <summary>
    /// The stand-in server on a free port and the clients wired to it as the example host wires them (its
    /// <c>appsettings.json</c> with every service url and the authority pointed at the stand-in).
    /// </summary>
    public sealed class StandInFixture : IDisposable
    {
        private readonly StubServer _server;
        private readonly ServiceProvider _services;

        public StandInFixture()
        {
            _server = new StubServer(0).Start();
            var url = _server.BaseAddress.ToString();

            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "appsettings.json");
            var settings = new ConfigurationBuilder().AddJsonFile(file).Build();
            var overrides = settings.GetSection("Services").GetChildren().ToDictionary(service => service.Path, _ => url);
            overrides["OpenIdConnectClient:Authority"] = url.TrimEnd('/');

            _services = Program.BuildServices(new ConfigurationBuilder().AddJsonFile(file).AddInMemoryCollection(overrides).Build());
            _services.GetRequiredService<TokenManagerBootstrapper>().Bootstrap().GetAwaiter().GetResult();
        }

        public T Get<T>() => _services.GetRequiredService<T>();

        public void Dispose()
        {
            _services.Dispose();
            _server.Dispose();
        }
    }

    [CollectionDefinition(Name)]
    public class StandInCollection : ICollectionFixture<StandInFixture>
    {
        public const string Name = "Clients against the stand-in server";
    }
}
