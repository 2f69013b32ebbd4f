/*
 * Registers the three content delivery clients and their settings as singletons, so each resolves
 * once per container and all of them share one settings instance. Resolving them also needs
 * IMicroServiceClient, ISerializer and IConfiguration registrations, which this method does not
 * add.
 */
using SeldaFen.ContentDelivery.Clients;
using SeldaFen.ContentDelivery.Clients.ContentFiles;
using SeldaFen.ContentDelivery.Clients.Contents;
using SeldaFen.ContentDelivery.Clients.SeleniumDrivers;
using Microsoft.Extensions.DependencyInjection;

namespace SeldaFen.ContentDelivery.DI.Setup
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddContentDeliveryClientDependencies(this IServiceCollection services)
        {
            return services
                .AddSingleton<IContentsClient, ContentsClient>()
                .AddSingleton<IContentFilesClient, ContentFilesClient>()
                .AddSingleton<ISeleniumDriversClient, SeleniumDriversClient>()
                .AddSingleton<IContentDeliveryClientSettings, ContentDeliveryClientSettings>();
        }
    }
}
