/*
 * Carries the server, credential and addressing fields of a test email request over the message
 * bus, mirroring NewTestEmailRequest, together with an identifier for the request.
 */
using System;
using MideZa.Core.MessageBroker;
using MideZa.Core.OpenApi;

namespace SeldaFen.SystemConfiguration.Messaging.Email
{
    /// <summary>
    /// Message transmitted over a message bus containing information about the Email settings
    /// </summary>
    public class TestEmailMessage : MessageBase
    {
        /// <summary>
        /// Identifier of this test request, under which its result is looked up.
        /// </summary>
        public Guid RequestId { get; set; }
        
        public string ServerAddress { get; set; }
        
        public int ServerPort { get; set; }
        
        public bool UseSsl { get; set; }
        
        public bool IgnoreSslErrors { get; set; }
        
        public string Username { get; set; }
        
        public string Password { get; set; }
        
        public string EmailSender { get; set; }
        
        public string EmailRecipient { get; set; }
        
        public string ReplyTo { get; set; }
        
        public bool IsAlertingEnabled { get; set; }
    }
}
