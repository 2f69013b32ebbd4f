/*
 * Result of creating an environment: the id assigned to it.
 */
namespace SeldaFen.Environments.Environments
{
    using System;

    public class NewEnvironmentResponse
    {
        public Guid EnvironmentId { get; set; }
    }
}
