using System;

namespace SeldaFen.VirtualUserResults.Dtos
{
    /// <summary>
    /// This object is intended to contain the primary key of the measurements database table.
    /// </summary>
    public class MeasurementKey
    {
        /// <summary>
        /// Together with ApplicationId and MeasurementId this forms the key triple, the same triple
        /// the success rate path uses.
        /// </summary>
        public Guid EnvironmentId { get; set; }

        /// <summary>
        /// The Guid that represents the application that was being
        /// used when the measurement was taken.
        /// </summary>
        public Guid ApplicationId { get; set; }

        /// <summary>
        /// Identifies what is being measured such as LOAD_DOCUMENT_0_
        /// </summary>
        public string MeasurementId { get; set; }
    }
}
