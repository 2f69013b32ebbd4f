using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Database;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.SystemConfiguration.Clients.Database
{
    /// <summary>
    /// Tests take a separate DatabaseConfigurationTest and answer with a creation response; updates
    /// take DatabaseConfigurationUpdate and return nothing.
    /// </summary>
    public interface IDatabaseConfigurationClient
    {
        /// <summary>
        /// Gets the database configuration
        /// </summary>
        Task<DatabaseConfiguration> GetDatabaseConfiguration();

        /// <summary>
        /// Tests the database configuration
        /// </summary>
        Task<IHttpCreationResponse> TestDatabaseConfiguration(DatabaseConfigurationTest databaseConfigurationTest);

        /// <summary>
        /// Updates the database configuration
        /// </summary>
        Task UpdateDatabaseConfiguration(DatabaseConfigurationUpdate databaseConfigurationUpdate);
    }
}
