/*
 * Snake-case names for the app start and app failure measurements.
 */
namespace SeldaFen.ContentDelivery.Constants
{
    public class KnownMeasurementNames
    {
        public const string AppStart = "app_start";
        public const string AppFailure = "app_failure";
    }
}
