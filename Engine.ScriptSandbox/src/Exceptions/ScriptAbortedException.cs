/*
 * Exception holding only the message it passes to the base Exception.
 */
using System;
namespace Engine.ScriptSandbox.Exceptions
{
    public class ScriptAbortedException : Exception
    {
        public ScriptAbortedException(string errorMessage) : base(errorMessage)
        {
        }
    }
}
