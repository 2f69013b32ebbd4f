/*
 * Pairs a total with a success count; nothing checks that SuccessCount stays at or below
 * TotalCount.
 */
namespace SeldaFen.LoadTests.Contract.Results
{
    public class SuccessCounts
    {
        public SuccessCounts()
        {
        }

        public SuccessCounts(int totalCount, int successCount)
        {
            TotalCount = totalCount;
            SuccessCount = successCount;
        }

        public int TotalCount { get; set; }

        public int SuccessCount { get; set; }
    }
}
