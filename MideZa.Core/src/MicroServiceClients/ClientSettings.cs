using System;
using Microsoft.Extensions.Configuration;

namespace MideZa.Core.MicroServiceClients
{
    /// <summary>
    /// The settings of a micro service client.
    /// </summary>
    public interface IClientSettings
    {
        /// <summary>
        /// The base address of the micro service.
        /// </summary>
        Uri Host { get; }
    }

    /// <summary>
    /// Reads the address of a micro service from the configuration key that a client names.
    /// </summary>
    public abstract class ClientSettingsBase : IClientSettings
    {
        protected ClientSettingsBase(IConfiguration configuration, string key)
        {
            if (configuration == null)
                throw new ArgumentNullException(nameof(configuration));

            var url = configuration[key];
            if (string.IsNullOrWhiteSpace(url))
                throw new InvalidOperationException($"The setting '{key}' holds no service url.");

            Host = new Uri(url);
        }

        public Uri Host { get; }
    }
}
