/*
 * In-process publish/subscribe keyed by event type. Subscribe stores each callback under the Guid
 * of a new EventSubscription, Publish calls every callback stored for TEvent, and the Unsubscribe
 * overloads remove one callback by type and id. Lookup uses the generic argument exactly, so an
 * event published as its base type reaches only subscribers of that base type.
 */
using System;
using System.Collections.Generic;

namespace GARVEREN.Infrastructure.Events
{
  internal sealed class EventService : IEventService
  {
    /// <summary>
    /// Callbacks are stored as object and cast back in Publish; the inner key is the subscription
    /// id.
    /// </summary>
    private readonly Dictionary<Type, Dictionary<Guid, object>> registrations =
      new Dictionary<Type, Dictionary<Guid, object>>();

    public IEventSubscription Subscribe<TEvent>(Action<TEvent> callback) where TEvent : class, IEvent
    {
      Guard.IsNotNull(callback, nameof(callback));

      if (!registrations.ContainsKey(typeof(TEvent)))
      {
        registrations.Add(typeof(TEvent), new Dictionary<Guid, object>());
      }

      var subscription = new EventSubscription(this, typeof(TEvent));

      registrations[typeof(TEvent)].Add(subscription.Id, callback);

      return subscription;
    }


    /// <inheritdoc />
    public void Unsubscribe(IEventSubscription subscription)
    {
      Guard.IsNotNull(subscription, nameof(subscription));

      Unsubscribe(subscription.EventType, subscription.Id);
    }

    public void Unsubscribe<TEvent>(Guid subscriptionId) where TEvent : class, IEvent
    {
      Unsubscribe(typeof(TEvent), subscriptionId);
    }


    public void Unsubscribe(Type eventType, Guid subscriptionId)
    {
      Guard.IsNotNull(eventType, "eventType");
      // Guid.Empty throws here, whereas an unknown id is simply ignored below.
      Guard.IsNotEmpty(subscriptionId, nameof(subscriptionId));

      // An unknown type or id is ignored, so disposing a subscription a second time does nothing.
      if (!registrations.ContainsKey(eventType)) return;
      if (!registrations[eventType].ContainsKey(subscriptionId)) return;

      registrations[eventType].Remove(subscriptionId);
    }

    public void Publish<TEvent>(TEvent e) where TEvent : class, IEvent
    {
      Guard.IsNotNull(e, nameof(e));

      if (!registrations.ContainsKey(typeof(TEvent))) return;

      Dictionary<Guid, object> eventTypeDictionary = registrations[typeof(TEvent)];
      if (eventTypeDictionary.Count == 0) return;

      // Dispatch enumerates a copy of the dictionary, so a callback may unsubscribe during
      // dispatch.
      foreach (var pair in new List<KeyValuePair<Guid, object>>(eventTypeDictionary))
      {
        // The cast holds because Subscribe<TEvent> only files an Action<TEvent> under
        // typeof(TEvent). An exception from one callback stops the remaining callbacks from
        // running.
        var action = (Action<TEvent>) pair.Value;
        action.Invoke(e);
      }
    }
  }
}
