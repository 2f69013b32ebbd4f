/*
 * Kinds of reported result. Measurement is zero, and the others follow as 1 to 5.
 */
namespace ScriptRunner.Runner.Services
{
    public enum ResultTypes
    {
        Measurement = 0,
        Event,
        Error,
        Process,
        ScreenShot,
        WaitCommand
    }
}
