using System;
using System.Collections.Generic;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;

namespace GARVEREN.DataAccess.Implementation.Information
{
    /// <summary>
    /// Provides information about the mapping and where the information is stored within an excel worksheet
    /// </summary>
    internal interface IExcelWorksheetInformationService
    {
        /// <summary>
        /// Obtains the worksheet information for import.
        /// </summary>
        /// <param name="wrapper">The wrapper.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="validationErrors">The validation errors.</param>
        /// <param name="unitSystem">The unit system.</param>
        /// <param name="compatibilityVersion">The compatibility version.</param>
        WorksheetInformation GetWorksheetInformationForImport(IExcelWrapper wrapper, Type objectType, List<ExcelValidationResult> validationErrors, ExcelSystemOfUnits unitSystem, Version compatibilityVersion);
        
        /// <summary>
        /// Obtains the worksheet information for export.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="objects">The objects.</param>
        /// <param name="unitSystem">The unit system.</param>
        /// <param name="compatibilityVersion">The compatibility version.</param>
        WorksheetInformation GetWorksheetInformationForExport(Type objectType, IEnumerable<IExcelModuleObject> objects, ExcelSystemOfUnits unitSystem, Version compatibilityVersion);
    }
}
