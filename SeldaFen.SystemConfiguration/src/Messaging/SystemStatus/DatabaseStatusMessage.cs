using System.ComponentModel.DataAnnotations;
using SeldaFen.SystemConfiguration.SystemStatus;
using MideZa.Core.MessageBroker;
using MideZa.Core.OpenApi;

namespace SeldaFen.SystemConfiguration.Messaging.SystemStatus
{
    /// <summary>
    /// Message transmitted over a message bus containing information about the status of the database connection
    /// </summary>
    public class DatabaseStatusMessage : MessageBase
    {
        /// <summary>
        /// Current state of the database connection
        /// </summary>
        public DatabaseStates State { get; set; }

        /// <summary>
        /// Message returned by database with information about failed connections
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
