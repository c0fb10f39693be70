using System;

namespace GARVEREN.Infrastructure.Events
{
    /// <summary>
    ///     Exposes methods that provide access to domain events one wants subscribe, unsubscribe
    ///     and publish
    /// </summary>
    public interface IEventService
    {
        /// <summary>
        ///     Subscribes the given <paramref name="callback" /> to an <see cref="IEvent" />
        /// </summary>
        /// <typeparam name="TEvent">
        ///     The type of <see cref="IEvent" /> to subscribe to
        /// </typeparam>
        /// <param name="callback">
        ///     The <see cref="Action{T}" /> delegate to invoke when the <see cref="IEvent" />
        ///     is published
        /// </param>
        /// <returns>
        ///     The <see cref="IEventSubscription" /> for the current subscription
        /// </returns>
        IEventSubscription Subscribe<TEvent>(Action<TEvent> callback)
            where TEvent : class, IEvent;

        /// <summary>
        ///     Unsubscribes from the specified <paramref name="subscription" />
        /// </summary>
        /// <param name="subscription">
        ///     The <see cref="IEventSubscription" /> to unsubscribe from
        /// </param>
        void Unsubscribe(IEventSubscription subscription);

        /// <summary>
        ///     Unsubscribes the specified <paramref name="subscriptionId" /> from the provided
        ///     <typeparamref name="TEvent" />
        /// </summary>
        /// <typeparam name="TEvent">
        ///     The type of event to unsubscribe from
        /// </typeparam>
        /// <param name="subscriptionId">
        ///     The <see cref="Guid" /> of the subscription to unsubscribe
        /// </param>
        void Unsubscribe<TEvent>(Guid subscriptionId)
            where TEvent : class, IEvent;

        /// <summary>
        ///     Unsubscribes the specified <paramref name="subscriptionId" /> from the provided
        ///     <paramref name="eventType" />
        /// </summary>
        /// <param name="eventType">
        ///     The <see cref="Type" /> of event to unsubscribe from
        /// </param>
        /// <param name="subscriptionId">
        ///     The <see cref="Guid" /> of the subscription to unsubscribe
        /// </param>
        void Unsubscribe(Type eventType, Guid subscriptionId);

        /// <summary>
        ///     Publishes the <paramref name="eventToPublish" /> to any subscribers
        /// </summary>
        /// <typeparam name="TEvent">
        ///     The type of event being published
        /// </typeparam>
        /// <param name="eventToPublish">
        ///     The event to publish
        /// </param>
        void Publish<TEvent>(TEvent eventToPublish)
            where TEvent : class, IEvent;
    }
}
