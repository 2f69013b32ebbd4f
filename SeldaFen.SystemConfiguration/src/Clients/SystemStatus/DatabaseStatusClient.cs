/*
 * Reports database status and migration status through an injected microservice client, from two
 * systemStatus subpaths under the Host captured at construction. Both methods return the client's
 * task directly without awaiting it.
 */
using System;
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Database;
using SeldaFen.SystemConfiguration.SystemStatus;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

// ReSharper disable once CheckNamespace
namespace SeldaFen.SystemConfiguration.Clients.SystemStatus
{
    public class DatabaseStatusClient : IDatabaseStatusClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public DatabaseStatusClient(IMicroServiceClient microServiceClient, ISystemConfigurationClientSettings settings)
        {
            if (settings == null) { throw new ArgumentNullException("settings"); }

            _microServiceClient = microServiceClient ?? throw new ArgumentNullException("microServiceClient");
            _baseUrl = settings.Host;
        }

        /// <summary>
        /// Without async there is no state machine around the call, so an exception raised while
        /// building the URI is thrown at the call rather than stored in a task.
        /// </summary>
        public Task<DatabaseStatus> GetDatabaseStatus()
        {
            return _microServiceClient.Get<DatabaseStatus>(_baseUrl.Append("/api/systemStatus/database"));
        }

        public Task<MigrationStatus> GetMigrationStatus()
        {
            return _microServiceClient.Get<MigrationStatus>(_baseUrl.Append("/api/systemStatus/migration"));
        }
    }
}
