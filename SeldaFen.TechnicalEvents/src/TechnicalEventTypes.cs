/*
 * Event categories; their names appear in request paths, so renames change URLs.
 */
namespace SeldaFen.TechnicalEvents
{
    public enum TechnicalEventTypes
    {
        MessageProcessingError = 1,
        WorkerWarning = 2,
        DatabaseConnectionError = 3,
        EmailRequest = 4,
        EmailFailure = 5,
        SessionFailure = 6
    }
}
