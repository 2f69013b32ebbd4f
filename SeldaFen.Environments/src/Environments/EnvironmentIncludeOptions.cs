/*
 * Bit flags naming related environment data. All is int.MaxValue, so it contains every defined
 * flag.
 */
using System;

namespace SeldaFen.Environments.Environments
{
    [Flags]
    public enum EnvironmentIncludeOptions
    {
        None = 0,

        ScriptConfigurations = 1 << 0,
        AppTestSettings = 1 << 1,
        Thresholds = 1 << 2,

        All = int.MaxValue
    }
}
