/*
 * Parses cell text back into enum values. For each enum type, a case-insensitive lookup table is
 * built on the first request and kept for the lifetime of the instance. The table maps the enum
 * name, two AddSpacesBetweenCases forms of it, its integer value and every resource translation to
 * the value. Blank input gives the default of the requested type. Unknown text gives null from the
 * non-generic overload, while the generic overload throws unless T is nullable.
 */
using System;
using System.Collections.Generic;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Exceptions;
using GARVEREN.Infrastructure.Extensions;

namespace GARVEREN.DataAccess.Implementation.EnumMapping
{
    internal sealed class ExcelStringToEnumMapper : IExcelStringToEnumMapper
    {
        private readonly IEnumMapperTranslationLocator translationLocator;
        /// <summary>
        /// Keyed by the unwrapped enum type, so Color and Color? share one table. Entries are added
        /// but never removed or refreshed.
        /// </summary>
        private readonly Dictionary<Type, Dictionary<string, object>> cache = new Dictionary<Type, Dictionary<string, object>>();

        public ExcelStringToEnumMapper(IEnumMapperTranslationLocator translationLocator)
        {
            this.translationLocator = translationLocator;
        }

        public T StringToEnum<T>(string value)
        {
            var result = StringToEnum(typeof(T), value);
            // With T = Color?, an unknown string returns null. With T = Color, it throws, because
            // null cannot become a non-nullable enum.
            if (result == null && Nullable.GetUnderlyingType(typeof(T)) == null)
            {
                throw new StructuralAnalysisFormatException(new ArgumentException($"Failed to parse '{value}' as {typeof(T).Name} enumeration value", nameof(value)));
            }
            return (T)result;
        }

        public object StringToEnum(Type enumType, string value)
        {
            var correctType = enumType.GetActualType();

            if (!correctType.IsEnum)
            {
                throw new StructuralAnalysisFormatException(new ArgumentException($"Type provided ({correctType.Name}) is not an enum type", nameof(correctType)));
            }

            if (string.IsNullOrWhiteSpace(value))
            {
                // The default comes from the requested type, not the unwrapped one, so a nullable
                // request can differ from a plain enum request here.
                return enumType.GetTypeDefaultValue();
            }

            if (!cache.ContainsKey(correctType))
            {
                LoadMappingsFor(correctType);
            }

            var mappings = cache[correctType];
            // The table's comparer is OrdinalIgnoreCase, so "red" and "RED" both find Red.
            if (!mappings.ContainsKey(value))
            {
                return null;
            }

            return mappings[value];
        }

        private void LoadMappingsFor(Type enumType)
        {
            if (!cache.ContainsKey(enumType))
            {
                var enumMappings = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

                foreach (var enumValue in Enum.GetValues(enumType))
                {
                    var valueAsString = Enum.GetName(enumType, enumValue);

                    // Entries are written with the indexer, so a string shared by two values does
                    // not throw: the value enumerated later overwrites the earlier one.
                    enumMappings[valueAsString] = enumValue;
                    enumMappings[valueAsString.AddSpacesBetweenCases(false)] = enumValue;
                    enumMappings[valueAsString.AddSpacesBetweenCases()] = enumValue;

                    // Lets the numeric text map to the value, for example "2" for a member equal
                    // to 2. The unboxing cast requires an enum whose underlying type is Int32.
                    enumMappings[((Int32)enumValue).ToString()] = enumValue;

                    var translations = translationLocator.GetTranslations($"{enumType.Name}_{valueAsString}");
                    foreach (var translation in translations)
                    {
                        enumMappings[translation] = enumValue;
                    }
                }

                cache[enumType] = enumMappings;
            }
        }
    }
}
