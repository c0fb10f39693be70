/*
 * Keeps the items that are instances of a type known only at run time and returns them as an
 * eagerly built array; null items never match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GARVEREN.Infrastructure.Extensions
{
  internal static class EnumerableExtensions
  {
    public static IEnumerable<T> OfType<T>(this IEnumerable<T> data, Type targetType)
    {
      return data.Where(type => targetType.IsInstanceOfType(type)).ToArray();
    }
  }
}
