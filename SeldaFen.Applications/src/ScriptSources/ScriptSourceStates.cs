/*
 * Numbered from 1, so default(ScriptSourceStates), which is zero, matches none of the named
 * states.
 */
namespace SeldaFen.Applications.ScriptSources
{
    public enum ScriptSourceStates
    {
        Valid = 1,
        ContainsErrors = 2,
        Validating = 3
    }
}
