using System;

namespace GARVEREN.Infrastructure.Events
{
    /// <summary>
    ///     Identifies a subscription to an <see cref="IEvent" />
    /// </summary>
    public interface IEventSubscription
        : IDisposable
    {
        /// <summary>
        ///     Gets the unique identifier for  this subscription
        /// </summary>
        Guid Id { get; }

        /// <summary>
        ///     Gets the <see cref="IEvent" /> type being subscribed to
        /// </summary>
        Type EventType { get; }
    }
}
