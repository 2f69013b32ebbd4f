using MideZa.Core.Constants.Entities;

namespace MideZa.Core.MessageBroker
{
    public enum ExchangeTypes
    {
        Topic = 0,
        Direct = 1,
        Fanout = 2,
        FanOut = Fanout,
        PubSub = 3
    }

    /// <summary>
    /// Describes an exchange of the message broker.
    /// </summary>
    public interface IExchangeDefinition
    {
        string ExchangeName { get; }

        ExchangeTypes ExchangeType { get; }

        bool IsDurable { get; }
    }

    /// <summary>
    /// The base of the messages about an entity.
    /// </summary>
    public abstract class MessageBase
    {
        public EntityEvents EventType { get; set; }
    }
}
