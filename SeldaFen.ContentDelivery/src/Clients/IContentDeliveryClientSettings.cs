/*
 * Marker interface that narrows IClientSettings to the content delivery service's settings.
 */
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.ContentDelivery.Clients
{
    public interface IContentDeliveryClientSettings : IClientSettings
    {
    }
}
