/*
 * Route name constants, each equal to its own identifier through nameof, so renaming a constant
 * also changes its string value.
 */
namespace SeldaFen.LoadTests.Contract.Routing
{
    public static class RouteNames
    {
        public const string TestRunCreate = nameof(TestRunCreate);
        public const string TestRunGet = nameof(TestRunGet);
        public const string TestRunList = nameof(TestRunList);
        public const string TestRunUpdate = nameof(TestRunUpdate);
        public const string TestRunUpdateComment = nameof(TestRunUpdateComment);
    }
}
