/*
 * Holds an app id and an initially empty map from measurement names to values; a blank app id
 * throws ArgumentNullException.
 */
using System;
using System.Collections.Generic;

namespace ScriptRunner.Runner.Values
{
    public class ApplicationResults : IApplicationResults
    {
        public Dictionary<string, long> Measurements { get; } = new Dictionary<string, long>();

        public ApplicationResults(string appId)
        {
            if (string.IsNullOrWhiteSpace(appId)) throw new ArgumentNullException("appId");
            AppId = appId;
        }

        public string AppId { get; }
    }
}
