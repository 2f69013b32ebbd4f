namespace Engine.ScriptRunner.Results.Values
{
    /// <summary>
    /// Representation of an event in the flow of script.
    /// This is usually use to give the execution steps to the admins so they understand the actual steps executed.
    /// </summary>
    public class ScriptEvent : ResultBase
    {
        /// <summary>
        /// Short heading for the event. The detail goes in Description below.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// A more detailed description of the event.
        /// </summary>
        public string  Description { get; set; }
    }
}
