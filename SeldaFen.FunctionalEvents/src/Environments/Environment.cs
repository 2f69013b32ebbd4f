/*
 * Holds an environment's Guid identifier together with its name.
 */
using System;

namespace SeldaFen.FunctionalEvents.Environments
{
    public class Environment
    {
        public Guid EnvironmentId { get; set; }
        public string Name { get; set; }
    }
}
