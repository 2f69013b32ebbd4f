using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Flurl;

namespace MideZa.Core.Extensions.Uris
{
    public static class UriExtensions
    {
        /// <summary>
        /// Appends a path segment (with or without a leading slash; a query in it passes through as written).
        /// </summary>
        public static Uri Append(this Uri uri, object segment)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));

            var path = Convert.ToString(segment, CultureInfo.InvariantCulture)?.TrimStart('/') ?? string.Empty;
            if (path.Length == 0)
                return uri;

            var separator = path.StartsWith("?", StringComparison.Ordinal) ? string.Empty : "/";
            return new Uri(uri.OriginalString.TrimEnd('/') + separator + path, UriKind.RelativeOrAbsolute);
        }

        /// <summary>
        /// Appends a query string: null values are skipped, arrays repeat their key, enums go by name.
        /// </summary>
        public static Uri Append(this Uri uri, IReadOnlyDictionary<string, object> queryParams)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            if (queryParams == null || queryParams.Count == 0)
                return uri;

            var values = queryParams.ToDictionary(pair => pair.Key, pair => pair.Value);
            return new Uri(new Url(uri.OriginalString).SetQueryParams(values).ToString(), UriKind.RelativeOrAbsolute);
        }
    }
}
