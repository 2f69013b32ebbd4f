/*
 * An app test image tied to a schedule, with its image id, file name, content type and raw bytes.
 */
using System;

namespace SeldaFen.Environments.Schedules.AppTesting
{
    public class AppTestImage
    {
        public string ImageId { get; set; }
        public Guid ScheduleId { get; set; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public byte[] FileBytes { get; set; }
    }
}
