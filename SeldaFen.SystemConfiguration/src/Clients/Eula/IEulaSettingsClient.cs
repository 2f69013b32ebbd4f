/*
 * Extends the read-only EULA settings contract by recording a EULA event, such as agreement, and
 * returns a creation response.
 */
using System.Threading.Tasks;
using SeldaFen.SystemConfiguration.Eula;
using MideZa.Core.MicroServiceClients;
namespace SeldaFen.SystemConfiguration.Clients.Eula
{
    public interface IEulaSettingsClient : IEulaSettingsReadOnlyClient
    {
        Task<IHttpCreationResponse> AddEulaEvent(NewEulaEvent newEulaEvent);
    }
}
