/*
 * Filter for looking up thresholds; every field is nullable, so any criterion can be left out.
 */
using System;

namespace SeldaFen.Environments.Environments.Thresholds
{
    public class ThresholdQuery
    {
        public Guid? EnvironmentId { get; set; }

        public Guid? ApplicationId { get; set; }

        public string MeasurementId { get; set; }

        public ThresholdTypes? ThresholdType { get; set; }
    }
}
