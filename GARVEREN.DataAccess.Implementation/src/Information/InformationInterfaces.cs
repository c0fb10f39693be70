/*
 * Declares the services that build worksheet information for one object type, either for export
 * from in-memory objects or for import from a wrapped workbook. Both directions take a unit system
 * and a compatibility version, and import also receives a caller-supplied validation list.
 * Property information pairs a property configuration with its columns. Each column tracks its row
 * or column index, its order and its read and write flags. Header matching takes the compatibility
 * version alongside the input text.
 */
using System;
using System.Collections.Generic;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;

namespace GARVEREN.DataAccess.Implementation.Information
{
    internal interface IExcelWorksheetInformationForExportService
    {
        WorksheetInformation GetWorksheetInformationForExport(Type objectType, IEnumerable<IExcelModuleObject> objects, ExcelSystemOfUnits unitSystem, Version compatibilityVersion);
    }

    internal interface IExcelWorksheetInformationForImportService
    {
        WorksheetInformation GetWorksheetInformationForImport(IExcelWrapper wrapper, Type objectType, List<ExcelValidationResult> validationErrors, ExcelSystemOfUnits unitSystem, Version compatibilityVersion);
    }

    internal interface IColumnInformation
    {
        int RowOrColumnIndex { get; set; }

        int Order { get; set; }

        string Header { get; }

        bool CanBeRead { get; set; }

        bool CanBeWritten { get; set; }
    }

    internal interface IPropertyInformation
    {
        #region Properties

        IExcelObjectPropertyConfiguration Configuration { get; }

        List<IColumnInformation> Columns { get; set; }

        IExcelObjectPropertyHeaderConfiguration IsHeaderMatch(string input, Version compatibilityVersion);

        Type PropertyType { get; }

        int Order { get; set; }

        #endregion
    }
}
