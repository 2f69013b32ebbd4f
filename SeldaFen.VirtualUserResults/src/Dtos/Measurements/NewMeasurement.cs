using System;
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.VirtualUserResults.Dtos.Measurements
{
    /// <summary>
    /// The overall shape or composition of the HTTP POST body.
    /// </summary>
    public class NewMeasurement
    {
        /// <summary>
        /// MeasurementId is limited to 32 characters; for example, LOAD_DOCUMENT_0_ has 16.
        /// </summary>
        [Required]
        [MaxLength(32)]
        public string MeasurementId { get; set; }

        [Required]
        public Guid ApplicationId { get; set; }

        [Required]
        public Guid SessionId { get; set; }

        [Required]
        public double Duration { get; set; }

        [Required]
        public DateTime StartTime { get; set; }
    }
}
