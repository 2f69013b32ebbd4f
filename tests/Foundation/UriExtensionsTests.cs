using System;
using System.Collections.Generic;
using MideZa.Core.Extensions.Uris;
using MideZa.Core.Storage;
using Xunit;

namespace Tests.Foundation
{
    public class UriExtensionsTests
    {
        [Theory]
        [InlineData("http://127.0.0.1:5000", "api/accounts", "http://127.0.0.1:5000/api/accounts")]
        [InlineData("http://127.0.0.1:5000/", "/api/accounts", "http://127.0.0.1:5000/api/accounts")]
        [InlineData("http://127.0.0.1:5000/svc", "api/x?id=1&b=2", "http://127.0.0.1:5000/svc/api/x?id=1&b=2")]
        [InlineData("http://127.0.0.1:5000/api/x", "?id=1", "http://127.0.0.1:5000/api/x?id=1")]
        public void AppendsAPathSegment(string baseUrl, string segment, string expected)
        {
            Assert.Equal(expected, new Uri(baseUrl).Append(segment).ToString());
        }

        [Fact]
        public void AppendsAGuidAndAQueryOfEnumsArraysAndNumbersSkippingNulls()
        {
            var id = Guid.NewGuid();
            var query = new Dictionary<string, object>
            {
                ["direction"] = SortOrder.Descending,
                ["states"] = new[] { 1, 3 },
                ["limit"] = 2.5,
                ["skipped"] = null,
                ["name"] = "a b",
            };

            var uri = new Uri("http://127.0.0.1:5000/api").Append(id).Append(query);

            Assert.Equal($"http://127.0.0.1:5000/api/{id}?direction=Descending&states=1&states=3&limit=2.5&name=a%20b", uri.AbsoluteUri);
        }
    }
}
