/*
 * Batch of parameter values for one environment and account, with each entry naming its parameter.
 */
using System;

namespace SeldaFen.Applications.ScriptParameters
{
    public class ScriptParameterValuesUpdate
    {
        public Guid EnvironmentId { get; set; }
        public Guid AccountId { get; set; }
        public ParameterValueUpdate[] Values { get; set; }
    }
}
