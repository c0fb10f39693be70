/*
 * Turns an enum value into the text written to Excel. Nullable enum types are first reduced to
 * their actual type, and anything that is not an enum is rejected. A null value gives an empty
 * string, and a value with no defined name gives "Undefined". Otherwise the resource keyed
 * "{EnumTypeName}_{value}" is used. If that entry is missing or blank, the raw name is returned,
 * or its AddSpacesBetweenCases form when humanizing is requested, which is the default of the
 * two-argument overload.
 */
using System;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Exceptions;
using GARVEREN.Infrastructure.Extensions;

namespace GARVEREN.DataAccess.Implementation.EnumMapping
{
    internal sealed class ExcelEnumToStringMapper : IExcelEnumToStringMapper
    {
        private readonly IEnumMapperTranslationLocator translationLocator;

        public ExcelEnumToStringMapper(IEnumMapperTranslationLocator translationLocator)
        {
            this.translationLocator = translationLocator;
        }

        public string EnumToString<T>(T value)
        {
            return EnumToString(typeof(T), value);
        }

        public string EnumToString(Type enumType, object enumValue)
        {
            return EnumToString(enumType, enumValue, true);
        }

        public string EnumToString(Type enumType, object enumValue, bool shouldHumanizeEnumValueWhenNoTranslationExists)
        {
            enumType = enumType.GetActualType();

            if (!enumType.IsEnum)
            {
                // The ArgumentException is wrapped, so callers catch
                // StructuralAnalysisFormatException rather than ArgumentException.
                throw new StructuralAnalysisFormatException(new ArgumentException($"Type provided ({enumType.Name}) is not an enum type", nameof(enumType)));
            }

            if (enumValue == null)
            {
                return string.Empty;
            }

            // A combination of flags with no name of its own is not defined, so it also yields
            // "Undefined".
            if (!Enum.IsDefined(enumType, enumValue))
            {
                return "Undefined";
            }

            // For example, the value Red of an enum named Color looks up the key "Color_Red".
            var result = translationLocator.GetString($"{enumType.Name}_{enumValue}");
            if (!string.IsNullOrWhiteSpace(result))
            {
                return result;
            }

            if (!shouldHumanizeEnumValueWhenNoTranslationExists)
            {
                return (enumValue).ToString();
            }

            return enumValue.ToString().AddSpacesBetweenCases();
        }
    }
}
