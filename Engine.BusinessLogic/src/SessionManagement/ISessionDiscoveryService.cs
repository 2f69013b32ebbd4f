/*
 * Contract for asynchronously discovering a session and returning it.
 */
using Engine.BusinessLogic.Values;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.SessionManagement
{
    public interface ISessionDiscoveryService
    {
        Task<DiscoveredSession> DiscoverSession();
    }
}
