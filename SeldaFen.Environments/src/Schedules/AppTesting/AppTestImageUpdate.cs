/*
 * Input carrying a file name and bytes for an app test image.
 */
namespace SeldaFen.Environments.Schedules.AppTesting
{
    public class AppTestImageUpdate
    {
        public string FileName { get; set; }
        public byte[] FileBytes { get; set; }
    }
}
