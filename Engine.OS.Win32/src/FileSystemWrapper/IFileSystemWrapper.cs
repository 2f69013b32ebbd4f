/*
 * Contract for the file system operations the engine needs: writing text or bytes, creating and
 * removing folders, reading lines, listing files, checking existence and copying.
 */
namespace Engine.OS.Win32.FileSystemWrapper
{
    public interface IFileSystemWrapper
    {
        void WriteAllText(string path, string text);

        void WriteAllBytes(string path, byte[] bytes);

        void CreateDirectory(string path);

        void RemoveDirectory(string path);

        string[] ReadAllLines(string path);

        string[] GetAllFiles(string path);

        bool FileExists(string path);

        void CopyFile(string cachedPath, string destinationPath, bool overwrite);
    }
}
