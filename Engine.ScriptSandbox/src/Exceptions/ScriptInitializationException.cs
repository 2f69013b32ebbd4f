/*
 * Exception built from a message string, with no inner exception or extra data.
 */
using System;

namespace Engine.ScriptSandbox.Exceptions
{
    public class ScriptInitializationException : Exception
    {
        public ScriptInitializationException(string errorMessage) : base(errorMessage)
        {
            
        }
    }
}
