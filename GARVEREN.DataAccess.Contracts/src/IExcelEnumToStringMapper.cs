/*
 * Declares mapping enum values to strings, either through a generic type parameter or a runtime
 * Type and boxed value.
 */
namespace GARVEREN.DataAccess.Contracts
{
    using System;

    internal interface IExcelEnumToStringMapper
    {
        string EnumToString<T>(T value);

        string EnumToString(Type enumType, object enumValue);

        string EnumToString(Type enumType, object enumValue, bool shouldHumanizeEnumValueWhenNoTranslationExists);
    }
}
