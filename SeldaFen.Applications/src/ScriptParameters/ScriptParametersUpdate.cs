/*
 * List of parameter ids that ScriptParametersClient.UpdateScriptParameters sends for a script.
 */
namespace SeldaFen.Applications.ScriptParameters
{
    public class ScriptParametersUpdate
    {
        public string[] Parameters { get; set; }
    }
}
