/*
 * Handle returned by EventService.Subscribe. It holds a new random Guid and an event type that
 * must implement IEvent, and disposing it removes that id from the service that created it.
 */
using System;

namespace GARVEREN.Infrastructure.Events
{
  internal sealed class EventSubscription : IEventSubscription
  {
    private readonly IEventService service;

    public EventSubscription(IEventService service, Type eventType)
    {
      this.service = Guard.IsNotNull(service, nameof(service));
      Guard.IsNotNull(eventType, nameof(eventType));
      EventType = Guard.IsAssignableTo<IEvent>(eventType, "EventType");
      Id = Guid.NewGuid();
    }

    public Guid Id { get; }
    public Type EventType { get; }

    public void Dispose()
    {
      service.Unsubscribe(EventType, Id);
    }
  }
}
