/*
 * Timestamped result that holds a wait length in seconds and text to go with it.
 */
namespace Engine.ScriptRunner.Results.Values
{
    public class WaitCall : ResultBase
    {
        public double SecondsToWait { get; set; }

        public string WaitText { get; set; }
    }
}
