/*
 * Names a connector and carries the parameter values set for it.
 */
namespace SeldaFen.Environments.Environments.ConnectorSettings
{
    using SeldaFen.Environments.Connectors;

    public class ConnectorSettings
    {
        public string ConnectorId { get; set; }

        public ConnectorParameterValue[] ConnectorParameterValues { get; set; }
    }
}
