/*
 * Read-only contract that fetches the EULA settings in one call.
 */
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Eula;
namespace SeldaFen.SystemConfiguration.Clients.Eula
{
    public interface IEulaSettingsReadOnlyClient
    {
        Task<EulaSettings> GetEulaSettings();
    }
}
