namespace Engine.BusinessLogic.Values
{
    /// <summary>
    /// Values start at 1, so an unassigned result (0) matches no defined member.
    /// </summary>
    public enum ScriptRunnerResult
    {
        /// <summary>
        /// Constant indicating that the action was
        /// successfully executed.
        /// </summary>
        Success = 1,

        /// <summary>
        /// Constant indicating that the execution of the action has failed, the agent robot did not end with exitcode 0
        /// </summary>
        ExitedWithErrors = 2,

        /// <summary>
        /// Constant indicating that the script was not able to be started.
        /// </summary>
        ScriptUnresponsive = 3,

        /// <summary>
        /// Constant indicating that the script has failed to respond within the alloted time.
        /// </summary>
        Unresponsive = 4
    }
}
