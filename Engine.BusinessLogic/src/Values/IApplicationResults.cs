/*
 * Contract for an application's results: its id and its named measurements as long values.
 */
using System.Collections.Generic;

namespace Engine.BusinessLogic.Values
{
    public interface IApplicationResults
    {
        Dictionary<string, long> Measurements { get; }
        string AppId { get; }
    }
}
