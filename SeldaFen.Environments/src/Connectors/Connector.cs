/*
 * Describes a connector by its string id and name.
 */
namespace SeldaFen.Environments.Connectors
{
    public class Connector
    {
        public string ConnectorId { get; set; }

        public string Name { get; set; }
    }
}
