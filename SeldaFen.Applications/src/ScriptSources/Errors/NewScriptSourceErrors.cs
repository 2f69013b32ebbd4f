/*
 * Batch of error messages that ScriptErrorsClient.CreateScriptErrors sends in one request.
 */
namespace SeldaFen.Applications.ScriptSources.Errors
{
    public class NewScriptSourceErrors
    {
        public string[] Errors { get; set; }
    }
}
