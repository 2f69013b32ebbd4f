/*
 * Flat record joining an environment's id and name, a schedule id, and an application script with
 * its enabled flag.
 */
using System;

namespace SeldaFen.Environments.Schedules.ScriptScheduling
{
    public class ScriptScheduling
    {
        public Guid EnvironmentId { get; set; }
        public Guid ScheduleId { get; set; }
        public string EnvironmentName { get; set; }
        public Guid ApplicationId { get; set; }
        public Guid ScriptId { get; set; }
        public bool IsEnabled { get; set; }
    }
}
