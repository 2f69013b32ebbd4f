/*
 * Bit-flag options choosing what to include with accounts; All sets every non-sign bit.
 */
using MideZa.Core.Storage;
using System;

namespace SeldaFen.Accounts.Accounts
{
    [Flags]
    public enum AccountIncludeOptions
    {
        None = 0,

        All = int.MaxValue
    }
}
