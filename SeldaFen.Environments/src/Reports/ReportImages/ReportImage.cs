/*
 * Stored image for a report schedule, keyed by a string id, with its file name, content type, raw
 * bytes and created and last-modified times.
 */
namespace SeldaFen.Environments.Reports.ReportImages
{
    using System;

    public class ReportImage
    {
        public string ImageId { get; set; }

        public Guid ReportScheduleId { get; set; }

        public string FileName { get; set; }

        public string ContentType { get; set; }

        public byte[] FileBytes { get; set; }

        public DateTime Created { get; set; }

        public DateTime LastModified { get; set; }
    }
}
