/*
 * A parameter value stored per environment, account and script, where the parameter is identified
 * by a string id rather than a GUID.
 */
using System;

namespace SeldaFen.Applications.ScriptParameters
{
    public class ParameterValue
    {
        public Guid EnvironmentId { get; set; }
        public Guid AccountId { get; set; }
        public Guid ScriptId { get; set; }
        public string ScriptParameterId { get; set; }
        public string Value { get; set; }
    }
}
