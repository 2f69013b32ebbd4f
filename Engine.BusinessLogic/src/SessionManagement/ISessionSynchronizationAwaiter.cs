/*
 * Contract for asynchronously waiting until the given discovered session is present.
 */
using Engine.BusinessLogic.Values;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.SessionManagement
{
    public interface ISessionSynchronizationAwaiter
    {
        Task WaitUntilSessionIsPresent(IDiscoveredSession discoveredSession);
    }
}
