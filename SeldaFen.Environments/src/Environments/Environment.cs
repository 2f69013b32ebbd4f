/*
 * Full read model of an environment. It holds the id, name, description, creation time and linked
 * account and launcher group ids. Nested model types from the other namespaces carry its
 * properties, connector and parameter values, schedule, configuration, thresholds, script
 * configurations and app-test settings, so one object holds the whole tree.
 */
namespace SeldaFen.Environments.Environments
{
    using System;
    using SeldaFen.Environments.Connectors;
    using SeldaFen.Environments.Environments.Configurations;
    using SeldaFen.Environments.Environments.Properties;
    using SeldaFen.Environments.Environments.Thresholds;
    using SeldaFen.Environments.Schedules;
    using SeldaFen.Environments.Schedules.AppTesting;
    using SeldaFen.Environments.Schedules.ScriptConfigurations;

    public class Environment
    {
        public Guid EnvironmentId { get; set; }

        public Guid[] AccountGroups { get; set; }

        public Guid[] LauncherGroups { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public DateTime Created { get; set; }

        public EnvironmentProperty[] Properties { get; set; }

        public Connector Connector { get; set; }

        public Schedule Schedule { get; set; }

        public Configuration Configuration { get; set; }

        public ConnectorParameterValue[] ConnectorParameterValues { get; set; }

        public Threshold[] Thresholds { get; set; }

        public ScriptConfiguration[] ScriptConfigurations { get; set; }

        public AppTestSettings AppTestSettings { get; set; }
    }
}
