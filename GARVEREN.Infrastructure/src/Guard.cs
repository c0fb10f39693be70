/*
 * Argument checks written as extension methods that return their input on success, so a check and
 * an assignment fit in one expression. Each failed check throws StructuralAnalysisFormatException
 * wrapping the standard argument exception, whose message becomes the outer message. Callers
 * catching ArgumentException or its relatives directly will not see these failures.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using GARVEREN.Infrastructure.Exceptions;
using GARVEREN.Infrastructure.Extensions;
// ReSharper disable UnusedTypeParameter

namespace GARVEREN.Infrastructure
{
  internal static class Guard
  {
    /// <summary>
    /// For a non-nullable value type, the null test is always false, so such arguments always pass;
    /// a Nullable without a value throws.
    /// </summary>
    public static T IsNotNull<T>(this T param, string paramName)
    {
      if (param == null)  throw new StructuralAnalysisFormatException(new ArgumentNullException(paramName));

      return param;
    }

    /// <summary>
    /// Allows every declared member, so it rejects only values that name none, e.g.
    /// (LogEvent.Level)7.
    /// </summary>
    public static T IsDefined<T>(this T enumValue, string paramName)
      where T : Enum
    {
      var enumType = typeof(T).GetActualType();
      var allowedValues = (T[]) Enum.GetValues(enumType);

      if(enumType != typeof(T)) allowedValues = allowedValues.Concat(new[] { default(T) }).ToArray();

      return IsDefined(enumValue, paramName, allowedValues);
    }

    public static T IsDefined<T>(this T enumValue, string paramName, T[] allowedValues)
      where T : Enum
    {
      var enumType = typeof(T).GetActualType();

      // Enum.IsDefined matches named values only, so a flags combination such as 3, made from
      // members 1 and 2, fails unless it has its own name.
      if (!Enum.IsDefined(enumType, enumValue) && typeof(T) == enumType) throw new StructuralAnalysisFormatException(new InvalidEnumArgumentException($"Enum \"{enumType.Name}\" does not have value {enumValue} defined. Parameter: {paramName}"));

      // The message lists the allowed values joined by commas, e.g. Allowed values are: Info,Warn.
      if (!allowedValues.Contains(enumValue))
      {
        var allowedNames = string.Join(",", allowedValues.Select(value => value.ToString()));
        throw new StructuralAnalysisFormatException(new InvalidEnumArgumentException($"{enumValue} is not allowed. Allowed values are: {allowedNames}. Parameter: {paramName}"));
      }

      return enumValue;
    }

    public static IEnumerable<T> HasAtLeastNElements<T>(this IEnumerable<T> items, int count, string paramName, string message = null)
    {
      // Count() may enumerate the whole sequence, and the same sequence is returned, so a lazy one
      // runs again when the caller uses it. A null sequence is not checked here, which is why
      // callers run IsNotNull first.
      if (items.Count() < count)
      {
        var errorMessage = message ?? $"{paramName} must have at least {count} items.";
        throw new StructuralAnalysisFormatException(new ArgumentException(errorMessage, paramName));
      }

      return items;
    }

    public static IEnumerable<T> HasExactlyNElements<T>(this IEnumerable<T> items, int count, string paramName, string message = null)
    {
      if (items.Count() != count)
      {
        var errorMessage = message ?? $"{paramName} must have at exactly {count} items.";
        throw new StructuralAnalysisFormatException(new ArgumentException(errorMessage, paramName));
      }

      return items;
    }

    public static T IsInRange<T>(this T value, T min, T max, string paramName)
      where T : IComparable<T>
    {
      // Both bounds are inclusive: with 0 and 100, the value 100 passes and 100.1 fails.
      if (value.CompareTo(min) < 0 || value.CompareTo(max) > 0)
        throw new StructuralAnalysisFormatException(new ArgumentOutOfRangeException(paramName, $"{paramName} must have a value between {min} and {max} inclusive."));

      return value;
    }

    public static double IsGreaterThan(this double value, double minimum, string paramName)
    {
      // Strict: a value equal to the minimum fails, e.g. 0 with minimum 0.
      if(value <= minimum) throw new StructuralAnalysisFormatException(new ArgumentException($"{paramName} needs to be greater than {minimum}"));

      return value;
    }

    public static Type IsAssignableTo<TAssigner>(this Type type, string paramName)
    {
      // Passes when type is TAssigner or implements or derives from it, e.g. LogEvent for IEvent.
      if (!typeof(TAssigner).IsAssignableFrom(type)) throw new StructuralAnalysisFormatException(new ArgumentException("Type '" + type.Name + "' is not assignable from '" + typeof(TAssigner).Name + "'.", paramName));

      return type;
    }

    public static T IsOfType<T>(this object item, string paramName)
      where T : class
    {
      return (T)IsOfType(item, paramName, typeof(T));
    }

    public static object IsOfType(this object item, string paramName, Type type)
    {
      // A null item fails with an ArgumentException, not an ArgumentNullException.
      if (item == null || !type.IsInstanceOfType(item)) throw new StructuralAnalysisFormatException(new ArgumentException("Argument '" + paramName + "' must be of type " + type.Name + "."));

      return item;
    }

    public static Type IsInterface(this Type type, string paramName)
    {
      IsNotNull(type, paramName);
      if (!type.IsInterface) throw new StructuralAnalysisFormatException(new ArgumentException("Only types that are interfaces may be used", paramName));

      return type;
    }

    public static Type IsClass(this Type type, string paramName)
    {
      IsNotNull(type, paramName);
      // Type.IsClass is true for any reference type that is not an interface, including arrays and
      // delegates.
      if (!type.IsClass) throw new StructuralAnalysisFormatException(new ArgumentException("Only types that are classes may be used", paramName));

      return type;
    }

    public static Stream IsWritable(this Stream stream, string paramName)
    {
      IsNotNull(stream, paramName);

      if (!stream.CanWrite) throw new StructuralAnalysisFormatException(new ArgumentException("The provided stream is not write-able", paramName));

      return stream;
    }

    public static Stream IsReadable(this Stream stream, string paramName)
    {
      IsNotNull(stream, paramName);

      if(!stream.CanRead) throw new StructuralAnalysisFormatException(new ArgumentException("The provided stream is not read-able", paramName));

      return stream;
    }

    public static Guid IsNotEmpty(this Guid guid, string paramName)
    {
      if(guid == Guid.Empty) throw new StructuralAnalysisFormatException(new ArgumentException(paramName + " must not be an empty guid"));

      return guid;
    }

    public static string IsNotNullOrWhiteSpace(this string stringValue, string paramName)
    {
      if (string.IsNullOrWhiteSpace(stringValue))
      {
        // Null and blank are told apart: null wraps ArgumentNullException, while empty or
        // whitespace wraps ArgumentException.
        if (stringValue == null) throw new StructuralAnalysisFormatException(new ArgumentNullException(paramName));
        throw new StructuralAnalysisFormatException(new ArgumentException("Argument cannot be empty", paramName));
      }

      return stringValue;
    }
  }
}
