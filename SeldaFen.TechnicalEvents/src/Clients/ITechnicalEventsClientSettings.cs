using MideZa.Core.MicroServiceClients;

namespace SeldaFen.TechnicalEvents.Clients
{
    public interface ITechnicalEventsClientSettings : IClientSettings
    {
    }
}
