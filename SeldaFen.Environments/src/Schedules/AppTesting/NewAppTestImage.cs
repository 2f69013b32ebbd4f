/*
 * Creation input adding an image id to the inherited update fields.
 */
namespace SeldaFen.Environments.Schedules.AppTesting
{
    public class NewAppTestImage : AppTestImageUpdate
    {
        public string ImageId { get; set; }

    }
}
