/*
 * One parameter's new value, keyed by its string parameter id.
 */
namespace SeldaFen.Applications.ScriptParameters
{
    public class ParameterValueUpdate
    {
        public string ScriptParameterId { get; set; }
        public string Value { get; set; }
    }
}
