namespace Engine.OS.Win32.FileSystemMonitor
{
    using System;

    public interface IFileSystemMonitor
    {
        /// <summary>
        /// Raised with the full path of each newly created matching file.
        /// </summary>
        event EventHandler<string> FileCreated;

        void StartMonitoring(string path);

        void StopMonitoring();
    }
}
