/*
 * Results for one application: an id and named long measurements.
 */
using System.Collections.Generic;

namespace ScriptRunner.Runner.Values
{
    public interface IApplicationResults
    {
        string AppId { get; }
        Dictionary<string, long> Measurements { get; }
    }
}
