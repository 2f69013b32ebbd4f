/*
 * Contract for listing content file names, replacing a file's bytes and downloading a file by
 * path.
 */
using System.Threading.Tasks;
using MideZa.Core.MicroServiceClients;

namespace SeldaFen.ContentDelivery.Clients.ContentFiles
{
    public interface IContentFilesClient
    {
        Task<string[]> GetAllContentFileNames();

        Task ReplaceContentFile(string fileName, byte[] content);

        Task<DownloadedFile> GetContentFile(string path);
    }
}
