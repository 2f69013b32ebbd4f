/*
 * Environment sort keys, numbered implicitly from zero, so Name is 0.
 */
namespace SeldaFen.Environments.Environments
{
    public enum EnvironmentSortKey
    {
        Name,
        Connector,
        Description
    }
}
