/*
 * Formats doubles with the invariant culture, so the decimal separator is always a dot whatever
 * the thread culture. The nullable overloads return null when there is no value, and a null or
 * whitespace format falls back to the plain invariant ToString.
 */
using System.Globalization;

namespace GARVEREN.Infrastructure.Extensions
{
  internal static class DoubleExtensions
  {
    public static string ToInvariantCultureString(this double? value)
    {
      if (!value.HasValue) return null;
      return value.Value.ToInvariantCultureString();
    }

    public static string ToInvariantCultureString(this double value)
    {
      return value.ToString(CultureInfo.InvariantCulture);
    }

    public static string ToFormattedInvariantCultureString(this double? value, string format)
    {
      if (value.HasValue) return value.Value.ToFormattedInvariantCultureString(format);

      return null;
    }

    public static string ToFormattedInvariantCultureString(this double value, string format)
    {
      // E.g. 1234.5 with F2 gives 1234.50, and with a null format gives 1234.5.
      if (!string.IsNullOrWhiteSpace(format))
      {
        return value.ToString(format, CultureInfo.InvariantCulture);
      }

      return value.ToInvariantCultureString();
    }
  }
}
