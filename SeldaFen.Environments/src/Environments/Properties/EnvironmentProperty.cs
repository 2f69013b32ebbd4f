/*
 * A single environment property as a string id and a string value.
 */
namespace SeldaFen.Environments.Environments.Properties
{
    public class EnvironmentProperty
    {
        public string EnvironmentPropertyId { get; set; }

        public string Value { get; set; }
    }
}
