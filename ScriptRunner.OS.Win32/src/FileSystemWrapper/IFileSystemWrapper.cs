namespace ScriptRunner.OS.Win32.FileSystemWrapper
{
    public interface IFileSystemWrapper
    {
        void CopyFile(string sourcePath, string destinationPath, bool overwrite = false);

        void CopyFolder(string sourcePath, string destinationPath, bool overwrite = false);

        void RemoveFile(string path);

        void RemoveFolder(string path);

        bool DirectoryExists(string path);

        void ExtractZip(string sourcePath, string destinationFolder, bool overwrite = false);
    }
}
