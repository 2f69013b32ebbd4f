/*
 * Contract for uploading a screenshot for a test run's app script execution, and for downloading a
 * static file to a local path.
 */
using Engine.BusinessLogic.Values;
using System;
using System.Threading.Tasks;

namespace Engine.BusinessLogic.Results
{
    public interface IContentDelivery
    {
        Task PostScreenshot(Guid testRunId, AppScriptExecution appExecution, string name, byte[] data, string fileName);
        Task DownloadStaticFile(string path, string destinationPath);
    }
}
