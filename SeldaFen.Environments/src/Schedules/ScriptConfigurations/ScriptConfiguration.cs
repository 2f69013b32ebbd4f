/*
 * A schedule's script configuration: the app and script ids it links, an enabled flag and a
 * schedule action id.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace SeldaFen.Environments.Schedules.ScriptConfigurations
{
    public class ScriptConfiguration
    {
        public Guid ScheduleId { get; set; }
        [MaxLength(32)]
        [Required]
        public Guid AppId { get; set; }
        [MaxLength(32)]
        [Required]
        public Guid ScriptId { get; set; }
        public bool IsEnabled { get; set; }
        public Guid ScheduleActionId { get; set; }
    }
}
