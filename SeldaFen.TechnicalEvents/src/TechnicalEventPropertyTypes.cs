/*
 * Kinds of property attached to an event; TechnicalEventsClient sends member names as filter keys,
 * so renaming a member changes the requests.
 */
namespace SeldaFen.TechnicalEvents
{
    public enum TechnicalEventPropertyTypes
    {
        WorkerName = 1,
        QueueName = 2,
        Description = 3,
        Entity = 4,
        MessageContent = 5,
        ExceptionMessage = 6,
        ExceptionStackTrace = 7,
        EmailType = 8,
        EmailRecipient = 9,
        EmailSubject = 10,
        EmailBody = 11,
        SessionRequestId = 12,
        Launcher = 13,
        Account = 14,
        Source = 15,
        Suggestion = 16
    }
}
