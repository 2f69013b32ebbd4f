/*
 * Exception type whose single constructor forwards a message to Exception.
 */
using System;


namespace Engine.ScriptSandbox.Exceptions
{
    public class ScriptExecutionException : Exception
    {
        public ScriptExecutionException(string message) : base(message)
        {
        }
    }
}
