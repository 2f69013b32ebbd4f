/*
 * Flags enum with only None and All, where All sets every non-sign bit.
 */
using System;

namespace SeldaFen.LoadTests.Contract
{
    [Flags]
    public enum TestRunIncludeOptions
    {
        None = 0,
        All = int.MaxValue
    }
}
