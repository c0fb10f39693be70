/*
 * Declares parsing strings into enum values, either generically or by runtime Type.
 */
namespace GARVEREN.DataAccess.Contracts
{
    using System;

    internal interface IExcelStringToEnumMapper
    {
        T StringToEnum<T>(string value);

        object StringToEnum(Type enumType, string value);
    }
}
