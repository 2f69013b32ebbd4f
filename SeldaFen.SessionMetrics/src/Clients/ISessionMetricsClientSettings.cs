using MideZa.Core.MicroServiceClients;

namespace SeldaFen.SessionMetrics.Clients
{
    public interface ISessionMetricsClientSettings : IClientSettings
    {
    }
}
