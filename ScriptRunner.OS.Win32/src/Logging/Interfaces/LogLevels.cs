namespace ScriptRunner.Logging.Interfaces
{
    /// <summary>
    /// How much a log line matters, from background detail to errors.
    /// </summary>
    public enum LogLevels
    {
        Quiet,
        Verbose,
        Info,
        Important,
        Warning,
        Error
    }
}
