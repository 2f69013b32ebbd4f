/*
 * Broker message for an environment's id and name; the nullable ScheduleType may be absent.
 */
using SeldaFen.Environments.Schedules;
using MideZa.Core.MessageBroker;

namespace SeldaFen.Environments.Messaging.Environments
{
    public class EnvironmentMessage : MessageBase
    {
        public System.Guid EnvironmentId { get; set; }
        public string Name { get; set; }
        public ScheduleTypes? ScheduleType { get; set; }
    }
}
