/*
 * Timestamped result that carries an error message about a failed application.
 */
namespace Engine.ScriptRunner.Results.Values
{
    public class AppFailure : ResultBase
    {
        public string ErrorMessage { get; set; }
    }
}
