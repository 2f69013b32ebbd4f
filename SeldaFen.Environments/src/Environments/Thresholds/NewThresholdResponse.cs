/*
 * Result of creating a threshold: the id it was given.
 */
namespace SeldaFen.Environments.Environments.Thresholds
{
    using System;

    public class NewThresholdResponse
    {
        public Guid ThresholdId { get; set; }
    }
}
