/*
 * Timestamped result that holds only a label for a requested screenshot.
 */
namespace Engine.ScriptRunner.Results.Values
{
    public class ScreenshotRequest : ResultBase
    {
        public string Label { get; set; }
    }
}
