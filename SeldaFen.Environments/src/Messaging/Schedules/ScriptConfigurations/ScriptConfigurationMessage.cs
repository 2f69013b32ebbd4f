/*
 * Broker message identifying a script configuration by the schedule, app and script ids it links.
 */
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Schedules.ScriptConfigurations
{
    public class ScriptConfigurationMessage : MessageBase
    {
        public System.Guid ScheduleId { get; set; }
        public System.Guid AppId { get; set; }
        public System.Guid ScriptId { get; set; }
    }
}
