/*
 * Reads, tests and updates the server's database configuration through an injected microservice
 * client. Every call builds its address from the settings' Host, captured at construction, plus
 * the shared Url path. The test call adds a further test segment and is sent with Create,
 * returning the creation response. The update is sent with Update and returns nothing.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Database;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.Database
{
    public sealed class DatabaseConfigurationClient : IDatabaseConfigurationClient
    {
        private const string Url = "/api/databaseConfiguration";

        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public DatabaseConfigurationClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            // Settings is checked before its Host is read and stored for every later call.
            if (settings == null) { throw new ArgumentNullException("settings"); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException("microServiceClient");
            _baseUrl = settings.Host;
        }

        public async Task<DatabaseConfiguration> GetDatabaseConfiguration()
        {
            return await _microServiceClient.Get<DatabaseConfiguration>(_baseUrl.Append(Url));
        }

        public async Task<IHttpCreationResponse> TestDatabaseConfiguration(DatabaseConfigurationTest databaseConfigurationTest)
        {
            if (databaseConfigurationTest == null) { throw new ArgumentNullException("databaseConfigurationTest"); }

            // The address is built in two steps, first the configuration path and then test, so
            // the test endpoint sits under the configuration path.
            var uri = _baseUrl.Append(Url).Append("test");
            return await _microServiceClient.Create(uri, databaseConfigurationTest);
        }

        public async Task UpdateDatabaseConfiguration(DatabaseConfigurationUpdate databaseConfigurationUpdate)
        {
            // A null update is rejected before any request. Because the method is async, the
            // exception arrives through the returned task.
            if (databaseConfigurationUpdate == null) { throw new ArgumentNullException("databaseConfigurationUpdate"); }

            await _microServiceClient.Update(
                _baseUrl.Append(Url),
                databaseConfigurationUpdate);
        }
    }
}
