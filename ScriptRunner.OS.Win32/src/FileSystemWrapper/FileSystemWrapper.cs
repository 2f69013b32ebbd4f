namespace ScriptRunner.OS.Win32.FileSystemWrapper
{
    using System.IO;
    using System.IO.Compression;

    public class FileSystemWrapper : IFileSystemWrapper
    {
        /// <summary>
        /// Copies a file; when the destination is an existing folder the file keeps its name inside it.
        /// </summary>
        public void CopyFile(string sourcePath, string destinationPath, bool overwrite = false)
        {
            if (Directory.Exists(destinationPath))
            {
                destinationPath = Path.Combine(destinationPath, Path.GetFileName(sourcePath));
            }

            File.Copy(sourcePath, destinationPath, overwrite);
        }

        /// <summary>
        /// Copies a folder with all its files and subfolders; the destination folder is created when missing.
        /// </summary>
        public void CopyFolder(string sourcePath, string destinationPath, bool overwrite = false)
        {
            if (!Directory.Exists(sourcePath))
            {
                throw new DirectoryNotFoundException($"Folder {sourcePath} does not exist");
            }

            Directory.CreateDirectory(destinationPath);

            foreach (var file in Directory.GetFiles(sourcePath))
            {
                File.Copy(file, Path.Combine(destinationPath, Path.GetFileName(file)), overwrite);
            }

            foreach (var folder in Directory.GetDirectories(sourcePath))
            {
                this.CopyFolder(folder, Path.Combine(destinationPath, Path.GetFileName(folder)), overwrite);
            }
        }

        public void RemoveFile(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException($"File {path} does not exist", path);
            }

            File.Delete(path);
        }

        public void RemoveFolder(string path)
        {
            Directory.Delete(path, true);
        }

        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Extracts a zip file into a folder, which is created when missing; files that are there already are replaced
        /// only when overwrite is set, by extracting into a temp folder and copying its files over.
        /// </summary>
        public void ExtractZip(string sourcePath, string destinationFolder, bool overwrite = false)
        {
            if (!overwrite)
            {
                ZipFile.ExtractToDirectory(sourcePath, destinationFolder);
                return;
            }

            var extracted = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                ZipFile.ExtractToDirectory(sourcePath, extracted);
                this.CopyFolder(extracted, destinationFolder, true);
            }
            finally
            {
                if (Directory.Exists(extracted))
                {
                    this.RemoveFolder(extracted);
                }
            }
        }
    }
}
