using System;

namespace GARVEREN.Infrastructure.Exceptions
{
  /// <summary>
  ///   Exception that is thrown when the Fluent configuration see MODEL-02 is used incorrectly
  /// </summary>
  public sealed class FluentConfigurationException : StructuralAnalysisFormatException
  {
    /// <summary>
    /// Raised when the fluent configuration calls are made in the wrong order.
    /// </summary>
    public FluentConfigurationException(string message) : base(message)
    {
    }

    public FluentConfigurationException(string message, Exception innerException) : base(message, innerException)
    {
    }
  }
}
