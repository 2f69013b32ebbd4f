/*
 * Replacement file name and bytes for a report image.
 */
namespace SeldaFen.Environments.Reports.ReportImages
{
    public class ReportImageUpdate
    {
        public string FileName { get; set; }

        public byte[] FileBytes { get; set; }
    }
}
