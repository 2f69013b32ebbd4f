/*
 * Editable environment fields: name, description, and the account and launcher group ids.
 */
namespace SeldaFen.Environments.Environments
{
    using System;

    public class EnvironmentUpdate
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public Guid[] AccountGroups { get; set; }

        public Guid[] LauncherGroups { get; set; }
    }
}
