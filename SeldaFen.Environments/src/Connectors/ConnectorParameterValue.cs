/*
 * Pairs a parameter id with the value supplied for it, both as strings.
 */
namespace SeldaFen.Environments.Connectors
{
    public class ConnectorParameterValue
    {
        public string ParameterId { get; set; }

        public string Value { get; set; }
    }
}
