/*
 * Measurement id list for an update; Required rejects a null array but accepts an empty one.
 */
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Applications.Measurements
{
    public class MeasurementsUpdate
    {
        [Required]
        public string[] MeasurementIds { get; set; }
    }
}
