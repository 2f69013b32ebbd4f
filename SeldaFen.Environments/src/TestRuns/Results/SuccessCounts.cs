using System;

namespace SeldaFen.Environments.TestRuns.Results
{
    /// <summary>
    /// Represents counts for aggregated results, indicating n out of  N success of failures
    /// </summary>
    public class SuccessCounts
    {

        /// <summary>
        /// Gets a numeric value that indicates the number of successes or failures
        /// </summary>
        public int SuccessCount { get; }

        /// <summary>
        /// Gets a numeric value that indicates the total number of items
        /// </summary>
        public int TotalCount { get; }

        /// <summary>
        /// Creates an instance of the SuccessCounts class
        /// </summary>
        /// <param name="successCount">A numeric value that indicates the number of successes or failures</param>
        /// <param name="totalCount">A numeric value that indicates the total number of items</param>
        public SuccessCounts(int successCount, int totalCount)
        {

            // The checks run in this order, so a negative count is reported against its own
            // parameter before the comparison.
            if (successCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(successCount), "Can not be negative");
            }

            if (totalCount < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(totalCount), "Can not be negative");
            }

            // Equal counts are allowed: 0 of 0 and 5 of 5 pass, but 6 of 5 throws.
            if (successCount > totalCount)
            {
                throw new ArgumentException("successCount can not be bigger than totalCount");
            }

            // The properties are get-only, so these rules hold for the object's whole lifetime.
            this.SuccessCount = successCount;
            this.TotalCount = totalCount;

        }
    }
}
