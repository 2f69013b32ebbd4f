namespace ApplicationXRay.Actions
{
    /// <summary>
    /// Something the user can do with the located object: run it now, or write it as a script line.
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// Whether the action needs a text from the user (what to type, where to navigate).
        /// </summary>
        bool NeedsText { get; }

        /// <summary>
        /// Whether the context holds what the action works on.
        /// </summary>
        bool ValidateContext(ActionContext context);

        /// <summary>
        /// The action as a line of a script (a class deriving from ScriptBase).
        /// </summary>
        string AsCode(ActionContext context);

        /// <summary>
        /// Runs the action; answers what it read, or null when it only acts.
        /// </summary>
        string Execute(ActionContext context);

        /// <summary>
        /// The action's name, as the list of actions shows it.
        /// </summary>
        string ToString();
    }
}
