/*
 * Turns an object's property value into the cell value to write for a given unit system.
 */
using System;
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Implementation.Writers.TypeWriters
{
    internal interface IExcelTypeWriter
    {
        Type ExcelType { get; }

        object GetValueToWrite(object instance, object value, ExcelSystemOfUnits unitSystem);
    }
}
