/*
 * One typed property of a stored event, with no validation.
 */
namespace SeldaFen.TechnicalEvents.TechnicalEvents.Properties
{
    public class TechnicalEventProperty
    {
        public TechnicalEventPropertyTypes PropertyType { get; set; }
        public string Value { get; set; }
    }
}
