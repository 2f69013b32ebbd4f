/*
 * Holds a credential's user name together with the environment, account and application
 * identifiers it belongs to; it has no password field.
 */
using System;

namespace SeldaFen.Applications.ApplicationCredentials
{
    public class Credentials
    {
        public Guid EnvironmentId { get; set; }
        public Guid AccountId { get; set; }
        public Guid ApplicationId { get; set; }
        public string UserName { get; set; }
    }
}
