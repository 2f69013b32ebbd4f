/*
 * Broker message naming a test run by Guid and an entity event; the protected constructor lets
 * subclasses create it without arguments.
 */
using System;
using MideZa.Core.Constants.Entities;
using MideZa.Core.MessageBroker;

namespace SeldaFen.LoadTests.Contract.Messaging
{
    public class TestRunMessage : MessageBase
    {
        public TestRunMessage(Guid testRunId, EntityEvents @event)
        {
            TestRunId = testRunId;
            EventType = @event;
        }

        protected TestRunMessage()
        {
        }

        public Guid TestRunId { get; private set; }
    }
}
