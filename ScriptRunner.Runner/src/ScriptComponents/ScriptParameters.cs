using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using SeldaFen.Engine.ScriptBase.Components;

namespace ScriptRunner.Runner.ScriptComponents
{
    /// <summary>
    /// Read-only lookup of script parameters passed in at start.
    /// </summary>
    public class ScriptParameters : IScriptParameters
    {
        private readonly ConcurrentDictionary<string, string> _parameters;

        public ScriptParameters(Dictionary<string, string> parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException(nameof(parameters));

            // Lookups lower-case and trim the id, so stored keys must already be lower-case and
            // trimmed to be found.
            _parameters = new ConcurrentDictionary<string, string>(parameters);
        }

        /// <summary>
        /// A missing parameter yields an empty string; a null id throws.
        /// </summary>
        public string GetValue(string parameterId)
        {
            if (!_parameters.TryGetValue(parameterId.Trim().ToLower(), out var parameterValue))
                return "";

            return parameterValue;
        }

        public double GetNumericValue(string parameterId)
        {
            // Missing or non-numeric values yield 0, so 0 cannot tell absent from a real zero.
            if (!double.TryParse(GetValue(parameterId), out var numberValue))
                return 0;

            return numberValue;
        }
    }
}
