namespace MideZa.Core.MicroServiceClients
{
    /// <summary>
    /// A file downloaded from a micro service.
    /// </summary>
    public class DownloadedFile
    {
        public DownloadedFile(byte[] content, string filename, string contentType)
        {
            Content = content;
            Filename = filename;
            ContentType = contentType;
        }

        public byte[] Content { get; }

        public string Filename { get; }

        public string ContentType { get; }
    }
}
