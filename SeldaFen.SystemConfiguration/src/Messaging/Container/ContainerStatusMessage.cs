/*
 * Container status message for the bus; it declares no fields beyond those of MessageBase.
 */
using System.ComponentModel.DataAnnotations;
using SeldaFen.SystemConfiguration.Container;
using MideZa.Core.MessageBroker;
using MideZa.Core.OpenApi;

namespace SeldaFen.SystemConfiguration.Messaging.Container
{
    public class ContainerStatusMessage : MessageBase
    {

    }
}
