/*
 * String keys naming login steps: connection, user profile and group policies.
 */
namespace Engine.OS.Win32.LoginTimes
{
    public static class LoginStepIds
    {
        public const string Connection = "connection";

        public const string UserProfile = "user_profile";

        public const string GroupPolicies = "group_policies";
    }
}
