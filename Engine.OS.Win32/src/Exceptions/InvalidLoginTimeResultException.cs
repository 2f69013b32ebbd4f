/*
 * Exception type that passes its message to the base Exception and adds nothing else.
 */
namespace Engine.OS.Win32.Exceptions
{
    using System;

    public class InvalidLoginTimeResultException : Exception
    {
        public InvalidLoginTimeResultException(string message)
            : base(message)
        {
        }
    }
}
