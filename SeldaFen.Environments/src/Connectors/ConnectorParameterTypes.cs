/*
 * Kinds of connector parameter value. Values start at 1, so the default zero names no member.
 */
namespace SeldaFen.Environments.Connectors
{
    public enum ConnectorParameterTypes
    {
        Number = 1,
        Date = 2,
        Text = 3,
        Longtext = 4,
        Boolean = 5,
        Host = 6,
        Url = 7,
        DropDown = 8,
        Resolution = 9
    }
}
