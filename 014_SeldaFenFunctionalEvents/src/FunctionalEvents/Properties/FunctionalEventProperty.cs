namespace SeldaFen.FunctionalEvents.FunctionalEvents.Properties
{
    public class FunctionalEventProperty
    {
        public FunctionalEventPropertyTypes PropertyType { get; set; }
        public string Value { get; set; }
        public string PropertyLabel { get; set; }
    }
}
