/*
 * Contract for listing available Selenium drivers and downloading one into a local folder.
 */
using System.Threading.Tasks;

namespace SeldaFen.ContentDelivery.Clients.SeleniumDrivers
{
    public interface ISeleniumDriversClient
    {
        Task<string[]> GetSeleniumDrivers();

        Task DownloadSeleniumDriver(string driverName, string driverPath);
    }
}
