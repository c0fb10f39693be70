using System;

namespace GARVEREN.Infrastructure.Events
{
  /// <summary>
  ///   Base class for publicly made events.
  /// </summary>
  public abstract class BaseEvent : IEvent
  {
    /// <summary>
    ///   Gets the timestamp this event was created. On UTC time.
    /// </summary>
    /// <value>
    ///   The timestamp.
    /// </value>
    public DateTime Timestamp { get; } = DateTime.UtcNow;
  }
}
