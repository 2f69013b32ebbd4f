/*
 * Outcome of a script run, created only through the two factory methods because the constructor is
 * private. A success carries a null ErrorMessage, and an error result keeps whatever text it is
 * given, including null.
 */
namespace Engine.BusinessLogic.Values
{
    public class ScriptResult
    {
        public bool ScriptRanWithoutErrors { get; }

        public string ErrorMessage { get; }

        private ScriptResult(bool scriptRanWithoutErrors, string errorMessage)
        {
            ScriptRanWithoutErrors = scriptRanWithoutErrors;
            ErrorMessage = errorMessage;
        }

        public static ScriptResult SuccessFullResult()
        {
            return new ScriptResult(true, null);
        }

        public static ScriptResult ErrorResult(string error)
        {
            return new ScriptResult(false, error);
        }
    }
}
