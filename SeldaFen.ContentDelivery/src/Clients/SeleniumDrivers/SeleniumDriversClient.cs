/*
 * Lists the Selenium drivers offered by the content delivery service and downloads one into a
 * local folder. A download is written to driverPath, then driverName, then the file name sent by
 * the service. Both path steps pass through GetPathInside, which resolves them to full paths and
 * refuses any path that leaves its base folder.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.ContentDelivery.Clients.SeleniumDrivers
{
    public class SeleniumDriversClient : ISeleniumDriversClient
    {
        private readonly IMicroServiceClient _microServiceClient;
        private readonly Uri _baseUrl;

        public SeleniumDriversClient(IMicroServiceClient microServiceClient, IContentDeliveryClientSettings settings)
        {
            if (settings == null) throw new ArgumentNullException(nameof(settings));

            _baseUrl = settings.Host.Append("/api/seleniumDrivers");
            _microServiceClient = microServiceClient ?? throw new ArgumentNullException(nameof(microServiceClient));
        }

        public async Task<string[]> GetSeleniumDrivers()
        {
            return await _microServiceClient.Get<string[]>(_baseUrl);
        }

        public async Task DownloadSeleniumDriver(string driverName, string driverPath)
        {
            if (string.IsNullOrWhiteSpace(driverName)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(driverName));
            if (string.IsNullOrWhiteSpace(driverPath)) throw new ArgumentException("Value cannot be null or whitespace.", nameof(driverPath));

            // URL encoding keeps characters such as slashes inside a single path segment.
            var driverUrl = _baseUrl.Append(HttpUtility.UrlEncode(driverName));

            var file = await _microServiceClient.DownloadFile(driverUrl);
            // An empty download or a missing file name counts as an unavailable driver and raises
            // InvalidOperationException, and nothing is written.
            if (file != null && file.Content.Length > 0 && !string.IsNullOrWhiteSpace(file.Filename))
            {
                var folderName = GetPathInside(driverPath, driverName);
                var filePath = GetPathInside(folderName, file.Filename);

                // CreateDirectory does nothing if the folder exists, and WriteAllBytes overwrites
                // an existing file.
                Directory.CreateDirectory(folderName);
                File.WriteAllBytes(filePath, file.Content);
            }
            else
            {
                throw new InvalidOperationException($"Requested {driverName} driver is not available.");
            }
        }

        private static string GetPathInside(string baseFolder, string relativePath)
        {
            // The trailing separator stops a sibling folder sharing the prefix, such as
            // C:\drivers2 against C:\drivers\, from passing the check. For example, base
            // C:\drivers with ..\x resolves to C:\x, fails the case-insensitive StartsWith and
            // throws.
            var basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));

            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException($"Path {relativePath} is outside of {baseFolder}.");

            return fullPath;
        }
    }
}
