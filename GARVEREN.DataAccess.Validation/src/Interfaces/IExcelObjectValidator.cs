using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using System;

namespace GARVEREN.DataAccess.Validation.Interfaces
{
    /// <summary>
    /// Validates a single worksheet row for import or export in a given unit system. Both methods
    /// take the source and target format versions.
    /// </summary>
    internal interface IExcelObjectValidator
    {
        /// <summary>
        /// Validate the Excel object for import
        /// </summary>
        /// <param name="excelRowObject">the row version</param>
        /// <param name="unitSystem">the unit system of the object</param>
        /// <param name="targetVersion">the target version</param>
        /// <param name="sourceVersion">the source version</param>
        /// <returns>the validation results</returns>
        ExcelValidationResult ValidateForImport(IExcelModuleObject excelRowObject, ExcelSystemOfUnits unitSystem, Version targetVersion, Version sourceVersion);

        /// <summary>
        /// Validate the Excel object for export
        /// </summary>
        /// <param name="excelRowObject">the row version</param>
        /// <param name="unitSystem">the unit system of the object</param>
        /// <param name="targetVersion">the target version</param>
        /// <param name="sourceVersion">the source version</param>
        /// <returns>the validation results</returns>
        ExcelValidationResult ValidateForExport(IExcelModuleObject excelRowObject, ExcelSystemOfUnits unitSystem, Version targetVersion, Version sourceVersion);
    }
}
