/*
 * Creation input naming an app and script pair and whether it is enabled.
 */
using System;

namespace SeldaFen.Environments.Schedules.ScriptConfigurations
{
    public class NewScriptConfiguration
    {
        public Guid AppId { get; set; }
        public Guid ScriptId { get; set; }
        public bool IsEnabled { get; set; }
    }
}
