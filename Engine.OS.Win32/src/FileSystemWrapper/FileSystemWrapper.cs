/*
 * Passes file and directory operations straight to System.IO behind IFileSystemWrapper. Only
 * WriteAllText adds a step of its own: it creates the target's parent folder when that folder is
 * missing.
 */
namespace Engine.OS.Win32.FileSystemWrapper
{
    using System.IO;
    using System.Linq;

    public class FileSystemWrapper : IFileSystemWrapper
    {
        public void WriteAllText(string path, string text)
        {
            var directory = Path.GetDirectoryName(path);

            // Creating the folder first lets the write succeed for a path whose directory does not
            // exist yet, where File.WriteAllText alone would throw.
            if (!Directory.Exists(directory))
            {
                this.CreateDirectory(directory);
            }

            File.WriteAllText(path, text);
        }

        public void WriteAllBytes(string path, byte[] bytes)
        {
            File.WriteAllBytes(path, bytes);
        }

        public string[] ReadAllLines(string path)
        {
            // ReadLines streams the file, and ToArray enumerates it fully, so the reader is
            // finished before the method returns.
            return File.ReadLines(path).ToArray();
        }

        public string[] GetAllFiles(string path)
        {
            return Directory.GetFiles(path);
        }

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public void CopyFile(string cachedPath, string destinationPath, bool overwrite)
        {
            File.Copy(cachedPath, destinationPath, overwrite);
        }

        public void CreateDirectory(string path)
        {
            Directory.CreateDirectory(path);
        }

        public void RemoveDirectory(string path)
        {
            // The true flag deletes the folder together with all its files and subfolders.
            Directory.Delete(path, true);
        }
    }
}
