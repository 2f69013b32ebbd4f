/*
 * Holds one event property's type, its value as text and a label, with no validation.
 */
namespace SeldaFen.FunctionalEvents.FunctionalEvents.Properties
{
    public class FunctionalEventProperty
    {
        public SeldaFen.FunctionalEvents.FunctionalEventPropertyTypes PropertyType { get; set; }
        public string Value { get; set; }
        public string PropertyLabel { get; set; }
    }
}
