/*
 * Contract for asynchronously creating a desktop session for the environment with the given name.
 */
using Engine.BusinessLogic.Values;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.SessionManagement
{
    public interface IDesktopSessionService
    {
        Task<DiscoveredSession> CreateDesktopSession(string environmentName);
    }
}
