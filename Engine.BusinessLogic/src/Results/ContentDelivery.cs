/*
 * Copies script content files into a requested location, using a local folder beside the running
 * assembly as a cache in front of the content-delivery service, and uploads execution screenshots
 * to that service. DownloadStaticFile first maps the requested path into the cache through
 * GetCachedPath, and only on a cache miss downloads the file, stores it in the cache and writes it
 * to the destination. Once a file is in the cache it is reused on every later request for the same
 * path, without asking the service again.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Engine.BusinessLogic.Values;
using Engine.OS.Win32.FileSystemWrapper;
using SeldaFen.ContentDelivery.Clients.ContentFiles;
using SeldaFen.ContentDelivery.Clients.Contents;
using SeldaFen.ContentDelivery.Contents;
using Microsoft.Extensions.Logging;

namespace Engine.BusinessLogic.Results
{
    public class ContentDelivery : IContentDelivery
    {
        private readonly IContentsClient _contentClient;
        private readonly IContentFilesClient _contentFilesClient;
        private readonly IFileSystemWrapper _fileSystemWrapper;
        private readonly ILogger<ContentDelivery> _logger;
        private readonly string _cachePath;

        public ContentDelivery(IContentsClient contentClient,
            IContentFilesClient contentFilesClient,
            IFileSystemWrapper fileSystemWrapper,
            ILogger<ContentDelivery> logger)
        {
            // Each dependency is required; a null one fails construction immediately with
            // ArgumentNullException.
            _contentClient = contentClient ?? throw new ArgumentNullException(nameof(contentClient));
            _contentFilesClient = contentFilesClient ?? throw new ArgumentNullException(nameof(contentFilesClient));
            _fileSystemWrapper = fileSystemWrapper ?? throw new ArgumentNullException(nameof(fileSystemWrapper));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));

            // The cache folder sits next to the executing assembly's file.
            // Directory.CreateDirectory leaves an existing folder untouched, so constructing an
            // instance never clears earlier cached files.
            _cachePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), @"content_cache");
            Directory.CreateDirectory(_cachePath);
        }

        public async Task PostScreenshot(Guid testRunId, AppScriptExecution appExecution, string name, byte[] data, string fileName)
        {
            var screenshot = new NewAppExecutionScreenshot
            {
                ApplicationId = appExecution.AppId,
                ContentBytes = data,
                FileName = fileName,
                Name = name,
                TestRunId = testRunId,
            };

            // Client exceptions are not caught here, so a failed upload reaches the caller.
            await _contentClient.CreateScreenshotByAppExecution(appExecution.AppExecutionId, screenshot);
        }

        public async Task DownloadStaticFile(string path, string destinationPath)
        {
            //Asset Key must start with:             scriptcontent/<ScriptId>/
            //Always here we first look in the local cache folder.
            //And then go to content delivery and check if the file exists.
            string cachedPath = GetCachedPath(path);

            if (_fileSystemWrapper.FileExists(cachedPath))
            {
                _logger.LogInformation($"Using cached file {path}");

                _fileSystemWrapper.CopyFile(cachedPath, destinationPath, false);
            }
            else
            {
                // The service key is the requested path with leading slashes removed, prefixed by
                // "scriptcontent/", so "/abc/img.png" is requested as "scriptcontent/abc/img.png"
                // and cached as content_cache\abc\img.png.
                var file = await _contentFilesClient.GetContentFile($"scriptcontent/{path.TrimStart('/')}");

                // The cached file's subfolders may not exist yet, so they are created before
                // writing. The cache is written before the destination, so a failed destination
                // write still leaves the file cached.
                _fileSystemWrapper.CreateDirectory(Path.GetDirectoryName(cachedPath));
                _fileSystemWrapper.WriteAllBytes(cachedPath, file.Content);
                _logger.LogInformation($"Downloaded file {path} with filename {file.Filename} and content type {file.ContentType}");

                _fileSystemWrapper.WriteAllBytes(destinationPath, file.Content);
                _logger.LogInformation($"Saved file to {destinationPath}");
            }
        }

        private string GetCachedPath(string path)
        {
            // The root is given exactly one trailing separator so that the prefix check below
            // cannot match a sibling folder such as "content_cache2".
            string cacheRoot = Path.GetFullPath(_cachePath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string cachedPath = Path.GetFullPath(Path.Combine(cacheRoot, path.TrimStart('/')));

            // A path such as "../other.txt" resolves outside the root and is rejected with
            // ArgumentException. The comparison ignores case.
            if (!cachedPath.StartsWith(cacheRoot, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException($"Path {path} is not located within the content cache.", nameof(path));

            return cachedPath;
        }
    }
}
