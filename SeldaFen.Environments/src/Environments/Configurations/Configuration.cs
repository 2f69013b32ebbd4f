/*
 * Per-environment configuration: the environment id and its working directory.
 */
namespace SeldaFen.Environments.Environments.Configurations
{
    using System;

    public class Configuration
    {
        public Guid EnvironmentId { get; set; }

        public string WorkingDirectory { get; set; }
    }
}
