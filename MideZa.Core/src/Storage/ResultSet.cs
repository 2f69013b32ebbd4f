using System;

namespace MideZa.Core.Storage
{
    /// <summary>
    /// One page of a collection.
    /// </summary>
    public class ResultSet<T>
    {
        public ResultSet()
        {
            Items = Array.Empty<T>();
        }

        public ResultSet(T[] items, int offset, int? totalCount)
        {
            Items = items ?? Array.Empty<T>();
            Offset = offset;
            TotalCount = totalCount;
        }

        public T[] Items { get; set; }

        public int Offset { get; set; }

        public int? TotalCount { get; set; }
    }
}
