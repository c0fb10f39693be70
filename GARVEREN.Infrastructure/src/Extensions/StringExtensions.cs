/*
 * Helpers that split identifiers into words and parse text. AddSpacesBetweenCases splits with a
 * precompiled regex. The Parse methods return null instead of throwing on text they cannot read,
 * and ParseDoubleAsInvariant first normalises dot and comma separators.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace GARVEREN.Infrastructure.Extensions
{
  internal static class StringExtensions
  {
    private static readonly Regex PascalCaseWordPartsRegex;

    static StringExtensions()
    {
      // The alternatives match a capitalised or lowercase word, a digit run with trailing
      // lowercase, an uppercase acronym followed by a new word, a digit or a boundary, and runs of
      // uncased letters.
      const string rx = @"[\p{Lu}]?[\p{Ll}]+|[0-9]+[\p{Ll}]*|[\p{Lu}]+(?=[\p{Lu}][\p{Ll}]|[0-9]|\b)|[\p{Lo}]+";
      PascalCaseWordPartsRegex = new Regex(rx,
        RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace | RegexOptions.ExplicitCapture);
    }

    /// <summary>
    /// E.g. XMLFile2Beam gives XML File 2 Beam. With toSentence, each part after the first is
    /// lowercased unless it is all uppercase and longer than one character, giving XML file 2 beam.
    /// Unmatched characters such as underscores are dropped.
    /// </summary>
    public static string AddSpacesBetweenCases(this string input, bool toSentence = false)
    {
      if (string.IsNullOrWhiteSpace(input)) return input;

      var parts = PascalCaseWordPartsRegex
        .Matches(input)
        .Cast<Match>()
        .Select(match =>
        {
          if (match.Index != 0 && toSentence)
          {
            if (!match.Value.ToCharArray().All(char.IsUpper) || match.Value.Length <= 1)
            {
              return match.Value.ToLowerInvariant();
            }
          }
          return match.Value;
        });

      string output = string.Join(" ", parts);

      return output;
    }

    public static IEnumerable<int> AllIndexesOf(this string value, char searchFor)
    {
      // Yields lazily, e.g. 1.234.5 searched for a dot yields 1, then 5.
      int minIndex = value.IndexOf(searchFor);
      while (minIndex != -1)
      {
        yield return minIndex;
        minIndex = value.IndexOf(searchFor, minIndex + 1);
      }
    }

    public static double? ParseDoubleAsInvariant(this string value)
    {
      if (string.IsNullOrWhiteSpace(value)) return null;

      int[] dotIndexes = value.AllIndexesOf('.').ToArray();
      int[] commaIndexes = value.AllIndexesOf(',').ToArray();

      // Separators are rewritten only when there is a comma or more than one dot; a single dot
      // goes straight to the parse.
      if (dotIndexes.Length > 1 || commaIndexes.Length >= 1)
      {
        var lastDotIndex = dotIndexes.Any() ? dotIndexes.Max() : -1;
        var lastCommaIndex = commaIndexes.Any() ? commaIndexes.Max() : -1;

        // The later separator is the decimal one, and several commas without a dot mark the commas
        // as grouping; otherwise the comma is decimal. E.g. 1,234.5 and 1.234,5 both give 1234.5,
        // 1.234.567 and 1,234,567 give 1234567, and 1,5 gives 1.5.
        bool dotIsMoreRecent = lastDotIndex > lastCommaIndex && lastCommaIndex != -1
                               || (lastDotIndex == -1 && commaIndexes.Length > 1)
                               || (dotIndexes.Length == 1 && lastCommaIndex == -1);

        string decimalSeparator = dotIsMoreRecent ? "." : ",";
        string groupSeparator = dotIsMoreRecent ? "," : ".";
        value = value.Replace(groupSeparator, "").Replace(decimalSeparator, ".");
      }

      double numericValue = 0;
      bool succeed = double.TryParse(value, NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent | NumberStyles.AllowLeadingSign |
                                             NumberStyles.AllowLeadingWhite | NumberStyles.AllowThousands | NumberStyles.AllowTrailingSign |
                                             NumberStyles.AllowTrailingWhite, CultureInfo.InvariantCulture, out numericValue);
      if (succeed) return numericValue;

      return null;
    }

    public static int? ParseIntAsInvariant(this string value)
    {
      if (value == null) return null;

      int numericValue = 0;
      // NumberStyles.None accepts digits only, so a sign, whitespace or overflow gives null.
      bool succeed = int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out numericValue);
      if (succeed) return numericValue;

      return null;
    }

    public static Guid? ParseGuidAsInvariant(this string value)
    {
      if (value == null) return null;

      Guid guid;
      if (Guid.TryParse(value, out guid))
      {
        return guid;
      }

      return null;
    }

    public static DateTime? ParseAsDateTimeInvariant(this string value)
    {
      if (value == null) return null;

      DateTime dateTime;
      if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out dateTime))
      {
        return dateTime;
      }

      // Otherwise the text is read as an OLE Automation date number, whose fractional part is the
      // time of day, and it is labelled UTC without conversion. A value outside the range
      // FromOADate accepts gives null.
      if (double.TryParse(value, out double daysSince1900))
      {
        DateTime dt;
        try
        {
          dt = DateTime.FromOADate(daysSince1900);
        }
        catch (ArgumentException)
        {
          return null;
        }
        dt = DateTime.SpecifyKind(dt, DateTimeKind.Utc);
        return dt;
      }

      return null;
    }

    public static Version ParseAsVersion(this string value)
    {
      if (string.IsNullOrWhiteSpace(value))
        return null;

      // Removes every uppercase V and trims spaces and dots, e.g. V1.2.3. gives 1.2.3; a lowercase
      // v or a single number such as 1 makes the parse fail.
      value = value.Replace("V", "")
        .Trim(' ', '.');
      if (Version.TryParse(value, out var version))
        return version;

      return null;
    }
  }
}
