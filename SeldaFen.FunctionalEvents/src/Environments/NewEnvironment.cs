/*
 * Adds the identifier to the update shape, so a new environment also needs a name.
 */
using System;

namespace SeldaFen.FunctionalEvents.Environments
{
    public class NewEnvironment : EnvironmentUpdate
    {
        public Guid EnvironmentId { get; set; }
    }
}
