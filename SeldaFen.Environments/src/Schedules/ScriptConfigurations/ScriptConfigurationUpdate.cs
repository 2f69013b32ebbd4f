/*
 * Input that changes only a script configuration's enabled flag.
 */
namespace SeldaFen.Environments.Schedules.ScriptConfigurations
{
    public class  ScriptConfigurationUpdate
    {
        public bool IsEnabled { get; set; }
    }
}
