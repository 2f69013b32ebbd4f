/*
 * Request body to create an environment from a connector id, parameter values, groups, name and
 * description. ScheduleType is nullable, so it may be left unset.
 */
namespace SeldaFen.Environments.Environments
{
    using System;
    using SeldaFen.Environments.Connectors;
    using SeldaFen.Environments.Schedules;

    public class NewEnvironment
    {
        public string ConnectorId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public ConnectorParameterValue[] ConnectorParameterValues { get; set; }

        public Guid[] AccountGroups { get; set; }

        public Guid[] LauncherGroups { get; set; }

        public ScheduleTypes? ScheduleType { get; set; }
    }
}
