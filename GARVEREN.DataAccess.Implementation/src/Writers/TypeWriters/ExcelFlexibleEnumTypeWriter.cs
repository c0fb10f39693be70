/*
 * Writes flexible enum values as text. A value that holds a known enum member goes through the
 * enum mapper, an IsOther value is written with its own ToString, and null stays null.
 */
using System;
using GARVEREN.Infrastructure;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Implementation.Writers.TypeWriters
{
    internal sealed class ExcelFlexibleEnumTypeWriter : IExcelTypeWriter
    {
        private readonly IExcelEnumToStringMapper enumMapper;

        public ExcelFlexibleEnumTypeWriter(IExcelEnumToStringMapper enumMapper)
        {
            this.enumMapper = Guard.IsNotNull(enumMapper, nameof(enumMapper));
        }

        public Type ExcelType => typeof(ExcelFlexibleEnum<>);

        public object GetValueToWrite(object instance, object value, ExcelSystemOfUnits unitSystem)
        {
            if (value == null)
            {
                return null;
            }

            // Casting to the non-generic base lets one writer handle every closed
            // ExcelFlexibleEnum<> type; a value of any other type throws InvalidCastException
            // here.
            ExcelBaseFlexibleEnum enumInstance = (ExcelBaseFlexibleEnum)value;

            if (!enumInstance.IsOther)
            {
                return enumMapper.EnumToString(enumInstance.EnumType, enumInstance.EnumValue);
            }

            return enumInstance.ToString();
        }
    }
}
