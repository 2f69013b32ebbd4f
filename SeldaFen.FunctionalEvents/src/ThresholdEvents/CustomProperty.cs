/*
 * A labelled string value, carried in the threshold events' CustomProperties arrays.
 */
namespace SeldaFen.FunctionalEvents.ThresholdEvents
{
    public class CustomProperty
    {
        public string PropertyLabel { get; set; }
        public string Value { get; set; }
    }
}
