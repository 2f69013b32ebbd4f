/*
 * Per-application measurement results keyed by a non-blank app id. Measurements starts empty and
 * is filled by callers through the dictionary itself, with one long value per name.
 */
using System;
using System.Collections.Generic;

namespace Engine.BusinessLogic.Values
{
    public class ApplicationResults : IApplicationResults
    {
        public ApplicationResults(string appId)
        {
            if (string.IsNullOrWhiteSpace(appId))
                throw new ArgumentNullException(nameof(appId));

            AppId = appId;
        }

        public string AppId { get; }

        public Dictionary<string, long> Measurements { get; } = new Dictionary<string, long>();
    }
}
