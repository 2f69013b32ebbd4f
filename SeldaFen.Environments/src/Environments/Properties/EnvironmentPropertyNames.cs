/*
 * String constants naming two environment properties: engine start timeout and shell executable.
 */
namespace SeldaFen.Environments.Environments.Properties
{
    public class EnvironmentPropertyNames
    {
        public const string EngineStartTimeout = "engine-start-timeout";
        public const string ShellExecutable = "shell-executable";
    }
}
