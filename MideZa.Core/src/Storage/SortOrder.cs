namespace MideZa.Core.Storage
{
    public enum SortOrder
    {
        Ascending = 0,
        Descending = 1
    }

    /// <summary>
    /// The sort key of a collection that cannot be sorted.
    /// </summary>
    public enum EmptySortKeys
    {
    }
}
