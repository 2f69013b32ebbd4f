using System;
using System.Threading.Tasks;
using SeldaFen.SessionMetrics.Sessions;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.SessionMetrics.Clients.Sessions.Properties
{
    /// <summary>
    /// Adds the write call to the read-only properties contract. Per its docs, null properties and
    /// an empty session id are refused.
    /// </summary>
    public interface ISessionPropertiesClient : ISessionPropertiesReadOnlyClient
    {
        /// <summary>
        /// Adds properties to a session
        /// </summary>
        /// <param name="sessionId">Id of the session</param>
        /// <param name="properties">Array of SessionProperties that need to be attached to the session</param>
        /// <returns>Http Creation Response</returns>
        /// <exception cref="ArgumentNullException">Thrown when properties are null</exception>
        /// <exception cref="ArgumentException"> Thrown if the sessionId is empty</exception>
        Task<IHttpCreationResponse> AddPropertiesBySession(Guid sessionId, SessionProperty[] properties);
    }
}
