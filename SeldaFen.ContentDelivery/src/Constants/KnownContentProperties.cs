/*
 * String keys whose values equal their own identifiers through nameof, so TestRunId holds
 * "TestRunId" and renaming a constant also changes its value.
 */
namespace SeldaFen.ContentDelivery.Constants
{
    public class KnownContentProperties
    {
        public const string SessionRequestId = nameof(SessionRequestId);
        public const string AppExecutionId = nameof(AppExecutionId);
        public const string ApplicationId = nameof(ApplicationId);
        public const string Name = nameof(Name);
        public const string FunctionalEventId = nameof(FunctionalEventId);
        public const string TestRunId = nameof(TestRunId);
    }
}
