/*
 * Converts a raw cell value for a property, given the instance, unit system and property
 * configuration, with a caller-supplied validation list.
 */
using System;
using System.Collections.Generic;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Implementation.Readers.TypeReaders
{
    internal interface IExcelTypeReader
    {
        Type ExcelType { get; }

        object SetValueToRead(object instance, object rawValue, ExcelSystemOfUnits unitSystem, IExcelObjectPropertyConfiguration property, List<ExcelValidationResult> validationResults);
    }
}
