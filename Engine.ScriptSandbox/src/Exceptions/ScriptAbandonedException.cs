/*
 * Exception with no message, told apart from others only by its type.
 */
using System;
namespace Engine.ScriptSandbox.Exceptions
{
    public class ScriptAbandonedException : Exception
    {
        public ScriptAbandonedException() : base()
        {
        }
    }
}
