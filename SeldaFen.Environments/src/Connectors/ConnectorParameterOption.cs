/*
 * One selectable option of a connector parameter, with id and name.
 */
namespace SeldaFen.Environments.Connectors
{
    public class ConnectorParameterOption
    {
        public string OptionId { get; set; }

        public string Name { get; set; }
    }
}
