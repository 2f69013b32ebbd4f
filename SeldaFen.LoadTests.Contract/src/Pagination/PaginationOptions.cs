/*
 * Describes one page of a sorted list: the sort key, the direction, the page size in Count, the
 * rows skipped in Offset, and whether a total is wanted. Data annotations declare the allowed
 * ranges. Create fills all five values, and by default it asks for everything from the first row.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.LoadTests.Contract.Pagination
{
    public class PaginationOptions<TSortKey>
    {
        [Required]
        [DefaultValue(1)]
        public TSortKey OrderBy { get; set; }

        [Required]
        [DefaultValue(SortDirection.Ascending)]
        public SortDirection Direction { get; set; }

        [Required]
        [Range(1, int.MaxValue)]
        public int Count { get; set; }

        [Required]
        [DefaultValue(0)]
        [Range(0, int.MaxValue)]
        public int Offset { get; set; }

        [Required]
        [DefaultValue(false)]
        public bool IncludeTotalCount { get; set; }
    }

    public static class PaginationOptions
    {
        public static PaginationOptions<TSortKey> Create<TSortKey>(
            TSortKey orderBy,
            SortDirection direction,
            int count = int.MaxValue,
            int offset = 0,
            bool includeTotalCount = false)
        {
            return new PaginationOptions<TSortKey>
            {
                OrderBy = orderBy,
                Direction = direction,
                Count = count,
                Offset = offset,
                IncludeTotalCount = includeTotalCount
            };
        }
    }
}
