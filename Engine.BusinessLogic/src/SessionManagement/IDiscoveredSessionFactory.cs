/*
 * Contract for asynchronously building a discovered session from a session request.
 */
using Engine.BusinessLogic.Values;
using SeldaFen.SessionRequests.Dtos.Requests;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.SessionManagement
{
    public interface IDiscoveredSessionFactory
    {
        Task<DiscoveredSession> CreateDiscoveredSession(SessionRequest sessionRequest);
    }
}
