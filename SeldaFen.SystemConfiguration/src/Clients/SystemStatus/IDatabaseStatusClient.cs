/*
 * Reports the database's connection status and its migration status through two independent calls,
 * each with its own result type.
 */
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Database;
using SeldaFen.SystemConfiguration.SystemStatus;

namespace SeldaFen.SystemConfiguration.Clients.SystemStatus
{
    public interface IDatabaseStatusClient
    {
        Task<DatabaseStatus> GetDatabaseStatus();
        Task<MigrationStatus> GetMigrationStatus();
    }
}
