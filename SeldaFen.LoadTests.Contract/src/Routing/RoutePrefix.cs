/*
 * Path prefixes that RouteExtensions appends before any id or fragment.
 */
using Flurl;

namespace SeldaFen.LoadTests.Contract.Routing
{
    public static class RoutePrefix
    {
        public const string TestRun = "test-run/";
        public const string TestRunCounter = "/test-run-counter/";
    }
}
