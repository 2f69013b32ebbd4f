/*
 * Adds the image id to the inherited report image update fields.
 */
namespace SeldaFen.Environments.Reports.ReportImages
{
    public class NewReportImage : ReportImageUpdate
    {
        public string ImageId { get; set; }
    }
}
