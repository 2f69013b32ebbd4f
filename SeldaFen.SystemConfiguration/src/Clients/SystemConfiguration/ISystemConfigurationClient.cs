/*
 * Fetches the whole system Configuration in one call that takes no arguments.
 */
using System.Threading.Tasks;

namespace SeldaFen.SystemConfiguration.Clients.SystemConfiguration
{
    public interface ISystemConfigurationClient
    {
        Task<Configuration> Get();
    }
}
