using System;

namespace GARVEREN.Infrastructure.Events
{
    /// <summary>
    ///     Represents the base implementation for a domain event
    /// </summary>
    public interface IEvent
    {
        /// <summary>
        ///     Gets the date and time for this <see cref="IEvent" />
        /// </summary>
        DateTime Timestamp { get; }
    }
}
