/*
 * Immutable log record published as an event, carrying a severity, a required message and an
 * optional caller method, file and line. Every constructor ends in the five-argument one, which
 * validates severity and message. The static Debug to Error factories let the compiler's
 * caller-info attributes fill the caller fields, so callers normally pass only the message.
 */
using System.IO;
using System.Runtime.CompilerServices;

namespace GARVEREN.Infrastructure.Events
{
  /// <summary>
  ///   Event used to broadcast that a log should be generated. If used through an UI, this can be displayed to the user
  /// </summary>
  public sealed class LogEvent : BaseEvent
  {
    /// <summary>
    /// Members take the values 0 to 4 in the listed order, so Debug is 0 and Error is 4.
    /// </summary>
    public enum Level
    {
      Debug,
      Trace,
      Info,
      Warn,
      Error,
    }
    /// <summary>
    ///   Constructs a new instance of <see cref="LogEvent" />
    /// </summary>
    public LogEvent(Level severity, string message) : this(severity, message, null, null, -1)
    {
    }

    /// <summary>
    ///   Constructs a new instance of <see cref="LogEvent" />
    /// </summary>
    public LogEvent(Level severity, string message, string source = null) : this(severity, message, source, null, -1)
    {
    }

    /// <summary>
    ///   Constructs a new instance of <see cref="LogEvent" />
    /// </summary>
    public LogEvent(Level severity, string message, string source, string file) : this(severity, message, source, file, -1)
    {
    }

    /// <summary>
    ///   Constructs a new instance of <see cref="LogEvent" />
    /// </summary>
    public LogEvent(Level severity, string message, string source = null, string file = null, int lineNumber = -1)
    {
      // Throws for a cast integer that names no member, e.g. (Level)7.
      Severity = Guard.IsDefined(severity, nameof(severity));
      // A null, empty or whitespace message throws; source, file and line are stored unchecked,
      // with -1 meaning no line.
      Message = Guard.IsNotNullOrWhiteSpace(message, nameof(message));
      SourceMethod = source;
      SourceFile = file;
      SourceLineNumber = lineNumber;
    }

    public string Message { get; }
    public Level Severity { get; }
    public string SourceMethod { get; }
    public string SourceFile { get; }
    public int SourceLineNumber { get; }

    /// <summary>
    /// Returns only the file-name part of SourceFile, e.g. src/Events/LogEvent.cs gives
    /// LogEvent.cs, and returns Unknown when no file was recorded; SourceMethod is not used here.
    /// </summary>
    public string Source
    {
      get
      {
        if (!string.IsNullOrWhiteSpace(SourceFile))
          return Path.GetFileName(SourceFile);
        return "Unknown";
      }
    }

    /// <summary>
    /// The compiler replaces these defaults with the calling member's name, source path and line;
    /// passing values explicitly overrides them.
    /// </summary>
    public static LogEvent Debug(string message,
      [CallerMemberName] string source = null,
      [CallerFilePath] string sourceFile = null,
      [CallerLineNumber] int sourceLineNumber = -1)
    {
      return new LogEvent(Level.Debug, message, source, sourceFile, sourceLineNumber);
    }

    public static LogEvent Trace(string message,
      [CallerMemberName] string source = null,
      [CallerFilePath] string sourceFile = null,
      [CallerLineNumber] int sourceLineNumber = -1)
    {
      return new LogEvent(Level.Trace, message, source, sourceFile, sourceLineNumber);
    }

    public static LogEvent Info(string message,
      [CallerMemberName] string source = null,
      [CallerFilePath] string sourceFile = null,
      [CallerLineNumber] int sourceLineNumber = -1)
    {
      return new LogEvent(Level.Info, message, source, sourceFile, sourceLineNumber);
    }

    public static LogEvent Warn(string message,
      [CallerMemberName] string source = null,
      [CallerFilePath] string sourceFile = null,
      [CallerLineNumber] int sourceLineNumber = -1)
    {
      return new LogEvent(Level.Warn, message, source, sourceFile, sourceLineNumber);
    }

    public static LogEvent Error(string message,
      [CallerMemberName] string source = null,
      [CallerFilePath] string sourceFile = null,
      [CallerLineNumber] int sourceLineNumber = -1)
    {
      return new LogEvent(Level.Error, message, source, sourceFile, sourceLineNumber);
    }
  }
}
