/*
 * Converts an enum value to its cell text through the injected mapper, passing the value's runtime
 * enum type; a null value is written as null.
 */
using System;
using GARVEREN.Infrastructure;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Implementation.Writers.TypeWriters
{
    internal sealed class ExcelEnumWriter : IExcelTypeWriter
    {
        private readonly IExcelEnumToStringMapper enumMapper;

        public ExcelEnumWriter(IExcelEnumToStringMapper enumMapper)
        {
            this.enumMapper = Guard.IsNotNull(enumMapper, nameof(enumMapper));
        }

        public Type ExcelType => typeof(Enum);

        public object GetValueToWrite(object instance, object value, ExcelSystemOfUnits unitSystem)
        {
            if (value == null)
            {
                return null;
            }

            // Using value.GetType() lets this one writer serve every enum type.
            return enumMapper.EnumToString(value.GetType(), value);
        }
    }
}
