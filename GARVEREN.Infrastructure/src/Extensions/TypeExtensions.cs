using System;
using System.Collections;

namespace GARVEREN.Infrastructure.Extensions
{
  internal static class TypeExtensions
  {
    /// <summary>
    ///   Gets the name of this type without any generic specification even if the type is a generic type. For  non generic
    ///   type, name is unchanged.
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetTypeNameWithoutGenerics(this Type type)
    {
      int backtickIndex = type.Name.IndexOf('`');
      if (backtickIndex != -1) return type.Name.Substring(0, backtickIndex);

      return type.Name;
    }

    public static object GetTypeDefaultValue(this Type type)
    {
      // Creates an instance of a value type so it holds that type's zero value.
      if (type.IsValueType) return Activator.CreateInstance(type);

      return null;
    }

    public static Type GetActualType(this Type type)
    {
      //Figure out actual type if it is nullable
      return Nullable.GetUnderlyingType(type) ?? type;
    }

    public static bool IsNullable(this Type type)
    {
      return Nullable.GetUnderlyingType(type) != null;
    }

    public static bool IsCollection(this Type type)
    {
      if (type == typeof(string)) return false;
      // Any type implementing non-generic IEnumerable counts, except string.
      if ((type.GetInterface("IEnumerable") != null) || (type == typeof(IEnumerable))) return true;

      return false;
    }
  }
}
