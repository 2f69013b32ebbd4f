/*
 * Bundle of an application, its compiled script bytes and its parameter values, with null rejected
 * for each of the three. Only EndTime can change after construction, and RunScript sets it on
 * every run.
 */
using SeldaFen.Applications.Applications;
using SeldaFen.Applications.ScriptParameters;
using System;

namespace Engine.ScriptRunner.ScriptsProvider
{
    public class ScriptData
    {
        public ScriptData(Application application, byte[] scriptAssemblyBytes, ParameterValue[] parameterValues)
        {
            if (application == null)
            {
                throw new ArgumentNullException(nameof(application));
            }

            if (scriptAssemblyBytes == null)
            {
                throw new ArgumentNullException(nameof(scriptAssemblyBytes));
            }

            if (parameterValues == null)
            {
                throw new ArgumentNullException(nameof(parameterValues));
            }

            ParameterValues = parameterValues;
            Application = application;
            ScriptAssemblyBytes = scriptAssemblyBytes;
        }

        public ParameterValue[] ParameterValues { get; }

        public Application Application { get; }

        public byte[] ScriptAssemblyBytes { get; }

        /// <summary>
        /// ScriptsProviderBase caches instances, so every run for the same key overwrites this
        /// value on the shared object.
        /// </summary>
        public DateTime? EndTime { get; set; }
    }
}
