/*
 * Exception whose message is the given reason; thrown for unknown application types and missing
 * browser drivers.
 */
using Engine.Resources;
using System;

namespace Engine.ScriptRunner.Exceptions
{
    public class AppExecutionAbandonedException : Exception
    {
        public AppExecutionAbandonedException(string reason) : base(reason)
        {
        }
    }
}
