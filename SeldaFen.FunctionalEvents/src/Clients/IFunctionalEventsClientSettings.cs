using MideZa.Core.MicroServiceClients;

namespace SeldaFen.FunctionalEvents.Clients
{
    public interface IFunctionalEventsClientSettings : IClientSettings
    {
    }
}
