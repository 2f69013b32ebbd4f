/*
 * Groups a test run's id with its environment's id, name, connector and parameter values, schedule
 * settings, account and launcher group ids, thresholds and script configurations, using arrays
 * wherever there can be several.
 */
using System;
using SeldaFen.Environments.Connectors;
using SeldaFen.Environments.Environments.Thresholds;
using SeldaFen.Environments.Schedules.ScriptConfigurations;

namespace SeldaFen.Environments.TestRuns.Environments
{
    /// <summary>
    /// Object that contains all information that is used during a test run
    /// </summary>
    public class TestRunEnvironment
    {
        public Guid TestRunId { get; set; }
        public Guid EnvironmentId { get; set; }
        public string Name { get; set; }
        public Connector Connector { get; set; }
        public ConnectorParameterValue[] ConnectorParameterValues { get; set; }
        /// <summary>
        /// Holds the reduced TestRunSchedule shape rather than the full Schedule.
        /// </summary>
        public TestRunSchedule Schedule { get; set; }
        public Guid[] AccountGroups { get; set; }
        public Guid[] LauncherGroups { get; set; }
        public Threshold[] Thresholds { get; set; }
        public ScriptConfiguration[] ScriptConfigurations { get; set; }
    }
}
