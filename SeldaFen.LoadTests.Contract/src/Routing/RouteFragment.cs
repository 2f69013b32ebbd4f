/*
 * Path pieces placed after a test-run id; TestRunId and EnvironmentId are route templates with a
 * guid constraint.
 */
using Flurl;

namespace SeldaFen.LoadTests.Contract.Routing
{
    public static class RouteFragment
    {
        public const string TestRunId = "{id:guid}" + "/";
        public const string Events = "events/";
        public const string Comment = "comment/";
        public const string EnvironmentId = "{id:guid}" + "/";
    }
}
