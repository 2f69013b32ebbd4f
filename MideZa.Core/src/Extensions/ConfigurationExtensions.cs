using Microsoft.Extensions.Configuration;

namespace MideZa.Core.Extensions.Configuration
{
    public static class ConfigurationExtensions
    {
        /// <summary>
        /// Reads the url of a micro service under <paramref name="key"/>, else under <paramref name="fallbackKey"/>.
        /// </summary>
        public static string GetMicroServiceUrl(this IConfiguration configuration, string key, string fallbackKey)
        {
            var url = configuration[key];
            return string.IsNullOrWhiteSpace(url) ? configuration[fallbackKey] : url;
        }
    }
}
