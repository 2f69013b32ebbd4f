/*
 * Gives ScriptBase operating-system keywords that forward each call, with the same arguments, to
 * its OperatingSystem field. Unlike the browser keywords, none of them checks ApplicationType
 * first, so they are available to both application types; the OperatingSystem field must be set
 * before any of them runs.
 */
namespace SeldaFen.Engine.ScriptBase
{
    using SeldaFen.Engine.ScriptBase.Components;

    public abstract partial class ScriptBase
    {

        public IProcess ShellExecute(string commandLine, string workingFolder = "", bool waitForProcessEnd = true, int timeout = 180, bool continueOnError = false, bool forceKillOnExit = true)
        {
            return this.OperatingSystem.ShellExecute(commandLine, workingFolder, waitForProcessEnd, timeout, continueOnError, forceKillOnExit);
        }


        /// <summary>
        /// Here title, className and processName default to null, while IOperatingSystem declares
        /// them without defaults; since C# takes defaults from the type a call is made through, a
        /// call through an IOperatingSystem reference must still pass all three.
        /// </summary>
        public IWindow FindWindow(string title = null, string className = null, string processName = null, int timeout = 30, bool continueOnError = false)
        {
            return this.OperatingSystem.FindWindow(title, className, processName, timeout, continueOnError);
        }


        public void CopyFile(string sourcePath, string destinationPath, bool continueOnError = false, bool overwrite = true)
        {
            this.OperatingSystem.CopyFile(sourcePath, destinationPath, continueOnError, overwrite);
        }

        public void CopyFolder(string sourcePath, string destinationPath, bool continueOnError = false, bool overwrite = true)
        {
            this.OperatingSystem.CopyFolder(sourcePath, destinationPath, continueOnError, overwrite);
        }

        public void RemoveFile(string path, bool continueOnError = false)
        {
            this.OperatingSystem.RemoveFile(path, continueOnError);
        }

        public void RemoveFolder(string path, bool continueOnError = false)
        {
            this.OperatingSystem.RemoveFolder(path, continueOnError);
        }

        public void RegImport(string registryFile, bool continueOnError = false)
        {
            this.OperatingSystem.RegImport(registryFile, continueOnError);
        }

        /// <summary>
        /// FileExists and DirectoryExists return the answer directly and take no continueOnError
        /// flag.
        /// </summary>
        public bool FileExists(string path)
        {
            return this.OperatingSystem.FileExists(path);
        }

        public bool DirectoryExists(string path)
        {
            return this.OperatingSystem.DirectoryExists(path);
        }

        public void UnzipFile(string sourcePath, string destinationFolder, bool continueOnError = false, bool overWrite = false)
        {
            this.OperatingSystem.UnzipFile(sourcePath, destinationFolder, continueOnError, overWrite);
        }

        /// <summary>
        /// Returns whatever the OperatingSystem field returns; no fallback value is applied at this
        /// layer.
        /// </summary>
        public string GetEnvironmentVariable(string variableName, bool continueOnError = false)
        {
            return this.OperatingSystem.GetEnvironmentVariable(variableName, continueOnError);
        }
    }
}
