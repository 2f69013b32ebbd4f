/*
 * Registers the settings and the client as singletons; the client is registered twice, so each
 * interface resolves to its own TechnicalEventsClient instance. The client's constructor also
 * needs an IMicroServiceClient registration.
 */
using SeldaFen.TechnicalEvents.Clients;
using SeldaFen.TechnicalEvents.Clients.TechnicalEvents;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.TechnicalEvents.DI.Setup
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddTechnicalEventsClientDependencies(this IServiceCollection services) =>
            services
                .AddSingleton<ITechnicalEventsClientSettings, TechnicalEventsClientSettings>()
                .AddSingleton<ITechnicalEventsReadOnlyClient, TechnicalEventsClient>()
                .AddSingleton<ITechnicalEventsClient, TechnicalEventsClient>();
    }
}
