/*
 * Bit flags for related test run data. All is int.MaxValue, so it includes Environment.
 */
using System;

namespace SeldaFen.Environments.TestRuns
{
    [Flags]
    public enum TestRunIncludeOptions
    {
        None = 0,

        Environment = 1 << 0,

        All = int.MaxValue
    }
}
