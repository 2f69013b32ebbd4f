/*
 * Looks up script parameter values by id, as text or as a number.
 */
namespace SeldaFen.Engine.ScriptBase.Components
{
    public interface IScriptParameters
    {
        string GetValue(string parameterId);
        double GetNumericValue(string parameterId);
    }
}
