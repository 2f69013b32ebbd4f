/*
 * Declares the process, window, file, folder, registry, archive and environment actions that
 * ScriptBase implements by forwarding each call to its OperatingSystem field.
 */
namespace SeldaFen.Engine.ScriptBase.Components
{
    public interface IOperatingSystem
    {
        /// <summary>
        /// ShellExecute hands back an IProcess, from which callers read exit state, stop the
        /// process or reach its main window.
        /// </summary>
        IProcess ShellExecute(string commandLine, string workingFolder = "",bool waitForProcessEnd = true, int timeout = 180, bool continueOnError = false,
            bool forceKillOnExit = true);

        IWindow FindWindow(string title, string className, string processName, int timeout = 30, bool continueOnError = false);

        string GetEnvironmentVariable(string variableName, bool continueOnError = false);
        
        void CopyFile(string sourcePath, string destinationPath, bool continueOnError = false, bool overwrite = true);

        void CopyFolder(string sourcePath, string destinationPath, bool continueOnError = false, bool overwrite = true);

        void RemoveFile(string path, bool continueOnError = false);

        void RemoveFolder(string path, bool continueOnError = false);

        void RegImport(string registryFile, bool continueOnError = false);

        bool FileExists(string path);

        bool DirectoryExists(string path);

        /// <summary>
        /// UnzipFile defaults overWrite to false, while CopyFile and CopyFolder default overwrite
        /// to true.
        /// </summary>
        void UnzipFile(string sourcePath, string destinationFolder, bool continueOnError = false, bool overWrite = false);
    }
}
