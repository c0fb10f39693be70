/*
 * Declares a reader bound to one worksheet type. It reads a given object type from a wrapped
 * workbook into an ExcelModel, using the units and the source and target versions.
 */
namespace GARVEREN.DataAccess.Contracts
{
    using System;

    using GARVEREN.DataAccess.Excel;
    using GARVEREN.DataAccess.Models;
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Infrastructure;

    internal interface IExcelWorksheetReader
    {
        ExcelWorksheetType ReaderFor { get; }
        
        ExcelModel Read(IExcelWrapper excelWrapper, Type objectType, ExcelSystemOfUnits units, Version sourceVersion, Version targetVersion);
    }
}
