/*
 * Broker message reporting a script source's state by id, using the same ScriptSourceStates values
 * as ScriptSource.State.
 */
using System;
using SeldaFen.Applications.ScriptSources;
using MideZa.Core.MessageBroker;

namespace SeldaFen.Applications.Messaging.ScriptSources.State
{
    public class ScriptSourceStateMessage : MessageBase
    {
        public Guid ScriptSourceId { get; set; }
        public ScriptSourceStates State { get; set; }
    }
}
