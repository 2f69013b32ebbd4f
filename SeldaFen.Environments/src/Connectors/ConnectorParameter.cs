/*
 * Describes one parameter a connector accepts: its type, its selectable options, whether it is
 * required, a regular expression and a default value, tied to its connector by ConnectorId.
 */
namespace SeldaFen.Environments.Connectors
{
    public class ConnectorParameter
    {
        public string ConnectorParameterId { get; set; }

        public string ConnectorId { get; set; }

        public string Name { get; set; }

        public ConnectorParameterTypes ConnectorParameterType { get; set; }

        public ConnectorParameterOption[] ConnectorParameterOptions { get; set; }

        public bool IsRequired { get; set; }

        public string RegularExpression { get; set; }

        public string DefaultValue { get; set; }
    }
}
