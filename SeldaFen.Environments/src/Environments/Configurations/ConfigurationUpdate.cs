/*
 * Update body for an environment's configuration, holding only the working directory.
 */
namespace SeldaFen.Environments.Environments.Configurations
{
    public class ConfigurationUpdate
    {
        public string WorkingDirectory { get; set; }
    }
}
