/*
 * State-change message that always passes EntityEvents.Updated to its base and adds a
 * TestRunEvents value and a TestState. Private setters keep outside code from changing either.
 */
using System;
using MideZa.Core.Constants.Entities;

namespace SeldaFen.LoadTests.Contract.Messaging
{
    public class TestRunStateMessage : TestRunMessage
    {
        public TestRunStateMessage(Guid testRunId, TestRunEvents @event, TestState state)
            : base(testRunId, EntityEvents.Updated)
        {
            State = state;
            Event = @event;
        }

        private TestRunStateMessage()
        {
        }

        public TestState State { get; private set; }
        public TestRunEvents Event { get; private set; }
    }
}
