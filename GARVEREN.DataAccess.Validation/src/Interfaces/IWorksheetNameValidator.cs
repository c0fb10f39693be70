/*
 * Declares a check of a workbook's sheet names against a set of accepted model types, returning
 * its findings as a read-only list of results.
 */
namespace GARVEREN.DataAccess.Validation.Interfaces
{
    using GARVEREN.DataAccess.Excel;
    using GARVEREN.DataAccess.Models;
    using System;
    using System.Collections.Generic;

    internal interface IWorksheetNameValidator
    {
        /// <summary>
        /// Validate worksheet name for Excel objects
        /// </summary>
        IReadOnlyList<ExcelValidationResult> Validate(IExcelWrapper excelWrapper, IReadOnlyCollection<Type> acceptedTypes);
    }
}
