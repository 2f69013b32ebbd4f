/*
 * Exception that keeps the current state and the rejected event as properties and also formats
 * both into its message.
 */
using System;

namespace SeldaFen.LoadTests.Contract.Exceptions
{
    public class InvalidStateException : Exception
    {
        public string CurrentState { get; set; }

        public string Event { get; set; }

        public InvalidStateException(string currentState, string @event)
            : base(CreateMessage(currentState, @event))
        {
            CurrentState = currentState;
            Event = @event;
        }

        /// <summary>
        /// Example: state "Running" with event "Created" yields a message quoting both names.
        /// </summary>
        private static string CreateMessage(string currentState, string @event)
            => $"'{@event}' event is not valid fore state '{currentState}'";
    }
}
