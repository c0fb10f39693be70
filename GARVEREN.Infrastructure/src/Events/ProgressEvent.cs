using System;

namespace GARVEREN.Infrastructure.Events
{
  /// <summary>
  ///   Latest iteration of the progress event, supporting the
  ///   <see cref="ProgressEvent.Start" /> and <see cref="ProgressEvent.Stop" />
  ///   messages which are required to be handled.
  /// </summary>
  public sealed class ProgressEvent : BaseEvent
  {
    /// <summary>
    ///   Public Constructor
    /// </summary>
    /// <param name="transactionId"> Globally unique identifier of the transaction this event is part of. </param>
    /// <param name="percentage"> Current progress of the transaction between 0 and 100</param>
    public ProgressEvent(Guid transactionId, double percentage)
    {
      // The percentage is not range-checked, so values outside 0 to 100 are stored unchanged.
      TransactionId = transactionId;
      Percentage = percentage;
    }

    /// <summary>
    ///   Globally unique identifier of the transaction this event is part of
    /// </summary>
    public Guid TransactionId { get; set; }

    /// <summary>
    ///   Current progress of the transaction between 0 and 100
    /// </summary>
    public double Percentage { get; set; }

    /// <summary>
    ///   Creates a progress event that indicates that the progress has been started for the specfied transaction Id
    /// </summary>
    /// <param name="transactionId"></param>
    /// <returns></returns>
    public static ProgressEvent Start(Guid transactionId)
    {
      // A start is represented only by a percentage of 0, so it cannot be told apart from a
      // Progress call with 0.
      return new ProgressEvent(transactionId, 0);
    }

    /// <summary>
    ///   Creates a progress event that indicates that the progress has been stopped for the specfied transaction Id
    /// </summary>
    /// <param name="transactionId"></param>
    /// <returns></returns>
    public static ProgressEvent Stop(Guid transactionId)
    {
      // A stop is represented as 100 percent, so a Progress call with 100 looks the same as a
      // stop.
      return new ProgressEvent(transactionId, 100);
    }

    /// <summary>
    ///   Creates a progress event that indicates that the progress has changed to the specfied percentage for the specfied transactionId
    /// </summary>
    public static ProgressEvent Progress(Guid transactionId, double percentage)
    {
      return new ProgressEvent(transactionId, percentage);
    }
  }
}
