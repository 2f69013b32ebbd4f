/*
 * Makes sure the Selenium driver for a browser application type is on disk and returns its folder.
 * DownloadDriver maps the application type to a browser type and loads the server's list of
 * available driver names once per instance. It then checks that the needed driver is listed. It
 * downloads into ScriptRunner\Drivers beside the executing assembly only when the driver's folder
 * is missing or empty.
 */
using Engine.Resources;
using Engine.ScriptSandbox.Selenium;
using SeldaFen.Applications.Applications;
using SeldaFen.ContentDelivery.Clients.SeleniumDrivers;
using SeldaFen.Automation.Win32.Web;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Engine.ScriptRunner.ScriptsProvider
{
    public class SeleniumDriverProvider : ISeleniumDriverProvider
    {
        private readonly ISeleniumDriversClient _seleniumDriversClient;
        private readonly ILogger _logger;
        /// <summary>
        /// Null until the first successful fetch, then reused for the life of the instance; a
        /// failed fetch leaves it null, so the next call retries.
        /// </summary>
        private string[] _availableDrivers;

        public SeleniumDriverProvider(ISeleniumDriversClient seleniumDriversClient, ILogger<SeleniumDriverProvider> logger)
        {
            _seleniumDriversClient = seleniumDriversClient ?? throw new ArgumentNullException(nameof(seleniumDriversClient));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public async Task<string> DownloadDriver(ApplicationTypes applicationType)
        {
            var browserTypes = new Dictionary<ApplicationTypes, BrowserTypes>
            {
                { ApplicationTypes.Chrome, BrowserTypes.Chrome },
                { ApplicationTypes.Firefox, BrowserTypes.Firefox },
                { ApplicationTypes.InternetExplorer, BrowserTypes.IE }
            };

            // Windows is rejected before the server is contacted; any other unmapped type fails
            // only after the driver list has been loaded.
            if (applicationType == ApplicationTypes.Windows) { throw new Exception(string.Format("Application type {0} does not have an available driver.", applicationType)); }

            if (_availableDrivers == null)
            {
                _availableDrivers = await _seleniumDriversClient.GetSeleniumDrivers();
            }

            if (!browserTypes.ContainsKey(applicationType))
            {
                throw new Exception(string.Format("ApplicationType {0} is not a valid browser type", applicationType));
            }

            var driverName = DriverHelper.GetDriverName(browserTypes[applicationType]);

            // Thrown during GetScript, which RunScript catches like any other exception and turns
            // into EndedWithErrors.
            if (!_availableDrivers.Contains(driverName)) { throw new Exceptions.AppExecutionAbandonedException("The required browser driver " + driverName + " is not available."); }

            // Falls back to the current directory when the assembly location has no directory
            // part.
            var scriptRunnerFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? Environment.CurrentDirectory, "ScriptRunner\\Drivers");
            var expectedDriverFolder = Path.Combine(scriptRunnerFolder, driverName);

            _logger.LogInformation("Expected driver location is " + expectedDriverFolder);

            // Any folder with at least one file counts as installed, and its contents are not
            // checked. The download target is the parent Drivers folder, and the driver-named
            // subfolder is returned whether or not the download created it.
            if (!Directory.Exists(expectedDriverFolder) || Directory.GetFiles(expectedDriverFolder).Length == 0)
            {
                await _seleniumDriversClient.DownloadSeleniumDriver(driverName, scriptRunnerFolder);
            }

            return expectedDriverFolder;
        }
    }
}
