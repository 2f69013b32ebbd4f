/*
 * Result of a success rate query: the measurement's identifying ids with its pass and fail counts.
 */
using System;

namespace SeldaFen.VirtualUserResults.Dtos
{
    public class PerformanceSuccessRate
    {
        public Guid EnvironmentId { get; set; }

        public Guid ApplicationId { get; set; }

        public string MeasurementId { get; set; }

        public int PassCount { get; set; }

        public int FailCount { get; set; }
    }
}
