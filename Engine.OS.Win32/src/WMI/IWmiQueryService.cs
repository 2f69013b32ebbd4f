namespace Engine.OS.Win32.WMI
{
    using System;
    using System.Collections.Generic;

    public interface IWmiQueryService : IDisposable
    {
        /// <summary>
        /// Runs the query and answers one row per WMI object, its numeric properties keyed by name (case-insensitive).
        /// </summary>
        Dictionary<string, double>[] GetWmiResults(bool logResults);
    }
}
