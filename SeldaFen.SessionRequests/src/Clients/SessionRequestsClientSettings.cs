/*
 * Builds the session-requests client settings by passing the configuration and the key
 * Services:SessionRequestsUrl to the shared settings base.
 */
namespace SeldaFen.SessionRequests.Clients
{
    using MideZa.Core.MicroServiceClients;
    using Microsoft.Extensions.Configuration;

    public class SessionRequestsClientSettings : ClientSettingsBase, ISessionRequestsClientSettings
    {
        public SessionRequestsClientSettings(IConfiguration configuration)
            : base(configuration, "Services:SessionRequestsUrl")
        {
        }
    }
}
