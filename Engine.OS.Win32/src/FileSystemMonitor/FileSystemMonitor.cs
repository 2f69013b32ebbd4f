/*
 * Watches a directory tree for new files ending in .apprun and re-raises each one as a FileCreated
 * event carrying the full path. StartMonitoring builds a fresh FileSystemWatcher on every call, so
 * at most one watcher per instance is live, and StopMonitoring disposes it. Watcher errors are
 * logged, not thrown.
 */
namespace Engine.OS.Win32.FileSystemMonitor
{
    using System;
    using System.IO;

    using Engine.Resources;

    using Microsoft.Extensions.Logging;

    public class FileSystemMonitor : IFileSystemMonitor
    {
        private readonly ILogger _logger;

        private FileSystemWatcher _fileSystemWatcher;

        public event EventHandler<string> FileCreated;

        public FileSystemMonitor(ILogger<FileSystemMonitor> logger)
        {
            if (logger == null)
            {
                throw new ArgumentNullException(nameof(logger));
            }

            _logger = logger;
        }

        public void StartMonitoring(string path)
        {
            // Any earlier watcher is disposed first, so repeated starts never leave a second
            // watcher raising duplicate events.
            this.StopMonitoring();
            this.CreateFileSystemWatcher();

            this._fileSystemWatcher.Path = path;
            this._fileSystemWatcher.Created += this.RaiseOnFileCreated;
            this._fileSystemWatcher.Error += this._fileSystemWatcher_Error;
            // This is set last, after Path and both handlers, so no event can fire before the
            // handlers are attached.
            this._fileSystemWatcher.EnableRaisingEvents = true;
        }

        public void StopMonitoring()
        {
            this._fileSystemWatcher?.Dispose();
        }

        private void CreateFileSystemWatcher()
        {
            this._fileSystemWatcher = new FileSystemWatcher();

            this._fileSystemWatcher.IncludeSubdirectories = true;
            this._fileSystemWatcher.Filter = "*.apprun";
        }

        private void OnFileCreated(string path)
        {
            FileCreated?.Invoke(this, path);
        }

        private void RaiseOnFileCreated(object sender, FileSystemEventArgs args)
        {
            // The filter also matches a folder whose name ends in .apprun. Such entries are
            // dropped so that subscribers only get files.
            if (Directory.Exists(args.FullPath))
            {
                return;
            }

            this.OnFileCreated(args.FullPath);
        }

        private void _fileSystemWatcher_Error(object sender, ErrorEventArgs e)
        {
            _logger.LogError(TextResources.FileSystemMonitor.ErrorDuringMonitoringScriptRunner(e.GetException().Message));
        }
    }
}
