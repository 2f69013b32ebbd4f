/*
 * Parameter names that are treated as built in; both named values start with BuiltInPrefix.
 */
namespace SeldaFen.Applications.Applications
{
    public static class BuiltInParameters
    {
        public const string BuiltInPrefix = "__";
        public const string Username = "__user__";
        public const string Password = "__password__";
    }
}
