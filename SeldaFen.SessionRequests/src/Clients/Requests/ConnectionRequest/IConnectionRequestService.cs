/*
 * Declares one call that sets a session request's connection request. The DTO is qualified because
 * the bare name would resolve to this namespace.
 */
using System;
using System.Threading.Tasks;

namespace SeldaFen.SessionRequests.Clients.Requests.ConnectionRequest
{
    public interface IConnectionRequestService
    {
        Task SetConnectionRequestBySessionRequest(Dtos.Requests.ConnectionRequest connectionRequest, Guid requestId);
    }
}
