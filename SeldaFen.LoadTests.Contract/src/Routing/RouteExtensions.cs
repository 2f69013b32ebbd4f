/*
 * Extension methods on a base Uri that build the address for each ITestRunService operation. Each
 * one throws ArgumentNullException for a null base and starts from baseUri.OriginalString, so the
 * base text is used as given. Flurl then appends the RoutePrefix and any id or RouteFragment
 * segments, and adds query parameters where the method needs them. Parameters whose value is null
 * are removed rather than sent empty, and the text is wrapped in a new Uri.
 */
using System;
using System.Globalization;
using Flurl;
using SeldaFen.LoadTests.Contract.Pagination;

namespace SeldaFen.LoadTests.Contract.Routing
{
    public static class RouteExtensions
    {
        public static Uri Create(this Uri baseUri)
        {
            if (baseUri == null)
            {
                throw new ArgumentNullException(nameof(baseUri));
            }

            var url = baseUri.OriginalString
                .AppendPathSegment(RoutePrefix.TestRun);

            return new Uri(url);
        }

        public static Uri Get(this Uri baseUri, Guid id, TestRunIncludeOptions includeOptions)
        {
            if (baseUri == null)
            {
                throw new ArgumentNullException(nameof(baseUri));
            }

            var url = baseUri.OriginalString
                .AppendPathSegment(RoutePrefix.TestRun)
                .AppendPathSegment(id)
                .SetQueryParams(new
                {
                    includeOptions
                }, NullValueHandling.Remove);

            return new Uri(url);
        }

        public static Uri GetList<TSortKey>(
            this Uri baseUri,
            TestState[] states,
            Guid? scheduleId,
            PaginationOptions<TSortKey> pagination,
            TestRunIncludeOptions includeOptions)
        {
            if (baseUri == null)
            {
                throw new ArgumentNullException(nameof(baseUri));
            }

            // states and pagination are read below, so both are required; scheduleId may be null
            // and is then left out.
            if (states == null)
            {
                throw new ArgumentNullException(nameof(states));
            }

            if (pagination == null)
            {
                throw new ArgumentNullException(nameof(pagination));
            }

            // The parameters follow the order of the anonymous type, and each value in the states
            // array becomes a repeated key. Example: states [Running], scheduleId null, Ascending,
            // Count 10, Offset 0, no total, OrderBy Started and None yield
            // "test-run?states=Running&direction=Ascending&count=10&includeTotalCount=False&offset=0&orderBy=Started&includeOptions=None".
            var url = baseUri.OriginalString
                .AppendPathSegment(RoutePrefix.TestRun)
                .SetQueryParams(new
                {
                    states,
                    scheduleId,
                    direction = pagination.Direction.ToString(),
                    count = pagination.Count.ToString(CultureInfo.InvariantCulture),
                    includeTotalCount = pagination.IncludeTotalCount.ToString(CultureInfo.InvariantCulture),
                    offset = pagination.Offset.ToString(CultureInfo.InvariantCulture),
                    orderBy = pagination.OrderBy.ToString(),
                    includeOptions = includeOptions.ToString()
                }, NullValueHandling.Remove);

            return new Uri(url);
        }

        public static Uri TriggerEvent(
            this Uri baseUri,
            Guid id)
        {
            if (baseUri == null)
            {
                throw new ArgumentNullException(nameof(baseUri));
            }

            // The path is "test-run/{id}/events/" under the base.
            var url = baseUri.OriginalString
                .AppendPathSegment(RoutePrefix.TestRun)
                .AppendPathSegment(id)
                .AppendPathSegment(RouteFragment.Events);

            return new Uri(url);
        }

        public static Uri UpdateResults(
            this Uri baseUri,
            Guid id)
        {
            if (baseUri == null)
            {
                throw new ArgumentNullException(nameof(baseUri));
            }

            // Same path as Get, but with no query string.
            var url = baseUri.OriginalString
                .AppendPathSegment(RoutePrefix.TestRun)
                .AppendPathSegment(id);

            return new Uri(url);
        }

        public static Uri UpdateComment(
            this Uri baseUri,
            Guid id)
        {
            if (baseUri == null)
            {
                throw new ArgumentNullException(nameof(baseUri));
            }

            // The path is "test-run/{id}/comment/" under the base.
            var url = baseUri.OriginalString
                .AppendPathSegment(RoutePrefix.TestRun)
                .AppendPathSegment(id)
                .AppendPathSegment(RouteFragment.Comment);

            return new Uri(url);
        }

        public static Uri Delete(this Uri baseUri,
                                 TestRunSelector testRunSelector)
        {
            if (baseUri == null)
            {
                throw new ArgumentNullException(nameof(baseUri));
            }

            // The selector's properties become parameters under their own names;
            // FromEnvironmentId(e) yields "test-run?EnvironmentId=e", since the null TestRunIds is
            // dropped, and each listed run id becomes a repeated TestRunIds key.
            var url = baseUri.OriginalString
                .AppendPathSegment(RoutePrefix.TestRun)
                .SetQueryParams(testRunSelector, NullValueHandling.Remove);

            return new Uri(url);
        }

        public static Uri DeleteTestRunCounter(this Uri baseUri,
                                               Guid id)
        {
            if (baseUri == null)
            {
                throw new ArgumentNullException(nameof(baseUri));
            }

            // Uses the TestRunCounter prefix instead of TestRun, followed by the id.
            var url = baseUri.OriginalString
                .AppendPathSegment(RoutePrefix.TestRunCounter)
                .AppendPathSegment(id);

            return new Uri(url);
        }
    }
}
