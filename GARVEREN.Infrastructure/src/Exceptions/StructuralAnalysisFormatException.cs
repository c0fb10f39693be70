/*
 * Exception type that every Guard check throws. The single-argument constructor reuses the wrapped
 * exception's message, so a failed check reports the inner argument exception's text.
 */
using System;

namespace GARVEREN.Infrastructure.Exceptions
{
  public class StructuralAnalysisFormatException : ApplicationException
  {
    public StructuralAnalysisFormatException(string message) : base(message)
    {
    }

    public StructuralAnalysisFormatException(string message, Exception innerException) : base(message, innerException)
    {
    }

    public StructuralAnalysisFormatException(Exception innerException) : base(innerException.Message, innerException)
    {
    }
  }
}
