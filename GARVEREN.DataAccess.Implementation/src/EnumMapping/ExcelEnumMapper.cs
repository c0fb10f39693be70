using System;
using System.Collections.Generic;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.Infrastructure.Exceptions;
using GARVEREN.Infrastructure.Extensions;

namespace GARVEREN.DataAccess.Implementation.EnumMapping
{
    /// <summary>
    /// This class has the responsibility to convert values between enum instances and <see cref="string" />s.
    /// </summary>
    internal sealed class ExcelEnumMapper : IEnumMapper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelEnumMapper" /> class.
        /// </summary>
        /// <param name="translationLocator">Reference to a <see cref="IEnumMapperTranslationLocator" /> that has locally defines translations.</param>
        public ExcelEnumMapper(IEnumMapperTranslationLocator translationLocator) { this.translationLocator = translationLocator; }

        /// <summary>
        /// Converts a <typeparamref name="T" /> enum value into a <see cref="string" />
        /// </summary>
        /// <typeparam name="T">Type of enum</typeparam>
        /// <param name="value">enum value</param>
        /// <returns>the string version of the enum</returns>
        public string EnumToString<T>(T value)
        {
            return this.EnumToString(typeof(T), value);
        }

        /// <summary>
        /// Converts a <paramref name="enumValue" /> enum value into a <see cref="string" />
        /// </summary>
        /// <param name="enumType">Type of enum</param>
        /// <param name="enumValue">enum value</param>
        /// <returns>the string version of the enum</returns>
        public string EnumToString(Type enumType, object enumValue)
        {
            return this.EnumToString(enumType, enumValue, true);
        }

        /// <summary>
        /// Converts a <paramref name="enumValue" /> enum value into a <see cref="string" />
        /// </summary>
        /// <param name="enumType">Type of enum</param>
        /// <param name="enumValue">enum value</param>
        /// <param name="shouldHumanizeEnumValueWhenNoTranslationExists">if true, the name of the enum value will be humanized when no translation exists, otherwise the enum name will be returned as defined.</param>
        /// <returns>the string version of the enum</returns>
        public string EnumToString(Type enumType, object enumValue, bool shouldHumanizeEnumValueWhenNoTranslationExists)
        {
            // Unwrapping first means a nullable enum type is handled like its underlying enum.
            enumType = enumType.GetActualType();

            if (!enumType.IsEnum)
            {
                throw new StructuralAnalysisFormatException(new ArgumentException($"Type provided ({enumType.Name}) is not an enum type", nameof(enumType)));
            }

            // A null value maps to an empty cell.
            if (enumValue == null)
            {
                return string.Empty;
            }

            // Values that name no single member, such as numbers outside the enum or flag
            // combinations, come back as the literal text "Undefined" rather than as a number.
            if (!Enum.IsDefined(enumType, enumValue))
            {
                return "Undefined";
            }

            // The lookup key has the form "{TypeName}_{MemberName}", for example "Material_Steel",
            // because formatting a defined enum value yields its member name.
            var translation = this.translationLocator.GetString($"{enumType.Name}_{enumValue}");

            if (!string.IsNullOrWhiteSpace(translation))
            {
                return translation;
            }

            return shouldHumanizeEnumValueWhenNoTranslationExists ? enumValue.ToString().AddSpacesBetweenCases() : enumValue.ToString();
        }

        /// <summary>
        /// Converts a <paramref name="value" /> enum value into a <typeparamref name="T" /> instance
        /// </summary>
        /// <typeparam name="T">Type of enum</typeparam>
        /// <param name="value">enum value</param>
        /// <returns>type to convert</returns>
        public T StringToEnum<T>(string value)
        {
            var result = this.StringToEnum(typeof(T), value);

            // A null result is an error only when T is not nullable; a nullable T simply receives
            // null for blank or unknown text.
            if (result == null && Nullable.GetUnderlyingType(typeof(T)) == null)
            {
                throw new StructuralAnalysisFormatException(new ArgumentException($"Failed to parse '{value}' as {typeof(T).Name} enumeration value", nameof(value)));
            }

            return (T)result;
        }

        /// <summary>
        /// Converts a <paramref name="value" /> enum value into an instance of <paramref name="enumType" />
        /// </summary>
        /// <param name="enumType">Type of enum</param>
        /// <param name="value">enum value</param>
        /// <returns>type to convert</returns>
        public object StringToEnum(Type enumType, string value)
        {
            var correctType = enumType.GetActualType();

            if (!correctType.IsEnum)
            {
                throw new StructuralAnalysisFormatException(new ArgumentException($"Type provided ({correctType.Name}) is not an enum type", nameof(correctType)));
            }

            if (string.IsNullOrWhiteSpace(value))
            {
                // This passes the declared type rather than the unwrapped one, so blank cells
                // yield that type's default value.
                return enumType.GetTypeDefaultValue();
            }
            // Each enum type's mappings are built on first use and then kept for the mapper's
            // lifetime, so translations added later are not picked up.
            if (!this.cache.ContainsKey(correctType))
            {
                this.LoadMappingsFor(correctType);
            }

            var values = this.cache[correctType];
            if (!values.ContainsKey(value))
            {
                // Unknown text yields null, and the caller decides whether that is an error.
                return null;
            }

            return values[value];
        }

        private void LoadMappingsFor(Type enumType)
        {
            if (!this.cache.ContainsKey(enumType))
            {
                // Keys compare case-insensitively, so "steel", "STEEL" and "Steel" all resolve to
                // the same member.
                var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (var enumValue in Enum.GetValues(enumType))
                {
                    var key = Enum.GetName(enumType, enumValue);
                    values[key] = enumValue;
                    // Later writes overwrite earlier ones, so when two members share a spelling
                    // the member enumerated last wins, and translations written after it take
                    // precedence over the generated names.
                    values[key.AddSpacesBetweenCases(false)] = enumValue;
                    values[key.AddSpacesBetweenCases()] = enumValue;
                    // The unboxing cast to int requires the enum's underlying type to be int,
                    // because a boxed enum only unboxes to its exact underlying type.
                    values[((int)enumValue).ToString()] = enumValue;
                    // The key format "{TypeName}_{MemberName}" must match the one used when
                    // exporting, or text written out will not read back in.
                    var translations = this.translationLocator.GetTranslations($"{enumType.Name}_{key}");
                    foreach (var translation in translations)
                    {
                        values[translation] = enumValue;
                    }
                }

                this.cache[enumType] = values;
            }
        }

        private readonly IEnumMapperTranslationLocator translationLocator;

        private readonly Dictionary<Type, Dictionary<string, object>> cache = new Dictionary<Type, Dictionary<string, object>>();
    }
}
