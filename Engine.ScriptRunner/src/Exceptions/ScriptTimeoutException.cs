/*
 * Exception type with only a parameterless constructor, no message and no extra data.
 */
using Engine.Resources;
using System;

namespace Engine.ScriptRunner.Exceptions
{
    public class ScriptTimeoutException : Exception
    {
        public ScriptTimeoutException()
        {
        }

    }
}
