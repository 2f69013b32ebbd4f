/*
 * Declares asynchronously downloading a Selenium driver for an application type, with a string as
 * the result.
 */
using System.Threading.Tasks;
using SeldaFen.Applications.Applications;

namespace Engine.ScriptRunner.ScriptsProvider {
    public interface ISeleniumDriverProvider
    {
        Task<string> DownloadDriver(ApplicationTypes applicationType);
    }
} 
