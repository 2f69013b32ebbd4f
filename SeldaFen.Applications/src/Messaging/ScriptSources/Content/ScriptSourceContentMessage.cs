/*
 * Broker message carrying a script source's content as a string, together with its id and the
 * application type.
 */
using System;
using SeldaFen.Applications.Applications;
using MideZa.Core.MessageBroker;

namespace SeldaFen.Applications.Messaging.ScriptSources.Content
{
    public class ScriptSourceContentMessage : MessageBase
    {
        public Guid ScriptSourceId { get; set; }
        public string Content { get; set; }
        public ApplicationTypes ApplicationType { get; set; }
    }
}
