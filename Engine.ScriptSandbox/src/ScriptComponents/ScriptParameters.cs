using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using SeldaFen.Engine.ScriptBase.Components;

namespace Engine.ScriptSandbox.ScriptComponents
{
    /// <summary>
    /// A class that implements <see cref="IScriptParameters"/>
    /// </summary>
    public class ScriptParameters : IScriptParameters
    {
        private readonly ConcurrentDictionary<string, string> _parameters;

        /// <summary>
        /// Constructor
        /// </summary>
        public ScriptParameters(Dictionary<string, string> parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }
            _parameters = new ConcurrentDictionary<string, string>(parameters);
        }

        /// <summary>
        /// Gets the value associated with a parameter.
        /// Returns an empty string if the parameter has no value.
        /// </summary>
        public string GetValue(string parameterId)
        {
            string parameterValue;
            var parameterSpecified = _parameters.TryGetValue(parameterId.Trim().ToLower(), out parameterValue);

            if (!parameterSpecified)
            {
                return "";
            }
            return parameterValue;
        }

        /// <summary>
        /// Gets the numeric value associated with a parameter.
        /// Returns 0 if the parameter has no value or if the value
        /// cannot be converted to a numeric value.
        /// </summary>
        public double GetNumericValue(string parameterId)
        {
            double numericValue;
            var characterValue = GetValue(parameterId);

            if (!Double.TryParse(characterValue, out numericValue))
            {
                return 0;
            }
            return numericValue;
        }
    }
}
