/*
 * Checks worksheet names for a set of model types against an open workbook wrapper. For each
 * accepted type whose sheet headers are defined in the workbook, it asks the wrapper for the
 * expected sheet name and tests whether that name is a key of ExcelTypeCollectionMap. Each type
 * that fails yields one error result, and types that pass or have no headers yield nothing.
 */
namespace GARVEREN.DataAccess.Validation.Grouping
{
    using FluentValidation;
    using FluentValidation.Results;
    using GARVEREN.DataAccess.Excel;
    using GARVEREN.DataAccess.Models;
    using GARVEREN.DataAccess.Validation;
    using GARVEREN.DataAccess.Validation.Custom;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Extensions.DependencyInjection;
    using GARVEREN.DataAccess.Validation.Interfaces;

    internal class WorksheetNameValidator : IWorksheetNameValidator
    {
        public IReadOnlyList<ExcelValidationResult> Validate(IExcelWrapper excelWrapper, IReadOnlyCollection<Type> acceptedTypes)
        {
            // SelectMany flattens the zero-or-one results per type into one list, so an empty
            // acceptedTypes gives an empty list and never null.
            return acceptedTypes.SelectMany(t =>
            {
                bool typeIsDefinedInExcel = excelWrapper.HasExcelSheetHeadersDefined(t);

                // Types with no headers in the workbook are skipped here, so their missing sheets
                // are not reported as name errors.
                if (!typeIsDefinedInExcel)
                {
                    return Enumerable.Empty<ExcelValidationResult>();
                }

                string expectedWorksheetName = excelWrapper.GetSheetName(t);
                // The check is an exact key lookup on the map, governed by that dictionary's
                // comparer.
                bool worksheetNameIsInvalid = !excelWrapper.ExcelTypeCollectionMap.ContainsKey(expectedWorksheetName);

                if (worksheetNameIsInvalid)
                {
                    return new[] { new ExcelValidationResult(
                    ErrorCodes.InvalidWorksheetNameValidator,
                   $"The Excel worksheet name for the {t.FullName} is not {expectedWorksheetName}",
                    Severity.Error,
                    t.FullName,
                   0)};
                }
                else
                {
                    return Enumerable.Empty<ExcelValidationResult>();
                }
            }).ToList();
        }
    }
}
