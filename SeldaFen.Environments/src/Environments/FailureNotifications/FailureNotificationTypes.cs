/*
 * Kinds of failure notification, numbered from 1, so the default zero is unnamed.
 */
namespace SeldaFen.Environments.Environments.FailureNotifications
{
    public enum FailureNotificationTypes
    {
        AppExecution = 1,
        Login = 2
    }
}
