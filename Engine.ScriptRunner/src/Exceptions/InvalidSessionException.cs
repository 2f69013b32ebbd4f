/*
 * Exception type with only a parameterless constructor, no message and no extra data.
 */
using System;
using Engine.Resources;

namespace Engine.ScriptRunner.Exceptions
{
    public class InvalidSessionException : Exception
    {
        public InvalidSessionException()
        {
        }
        
    }
}
