namespace GARVEREN.DataAccess.Contracts
{
    using System;
    using System.Collections.Generic;

    using GARVEREN.DataAccess.Excel;
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Infrastructure;
    using GARVEREN.DataAccess.Models.Interfaces;

    /// <summary>
    /// Defines a Excel worksheet writer
    /// </summary>
    internal interface IExcelWorksheetWriter
    {
        /// <summary>
        /// Gets the supported worksheet type.
        /// </summary>
        ExcelWorksheetType SupportedWorksheetType { get; }

        /// <summary>
        /// Writes objects of excelObjectType to the sheet, converting values from sourceVersion to
        /// targetVersion in the given units; each writer handles only SupportedWorksheetType.
        /// </summary>
        void Write(IExcelWrapper wrapper, Type excelObjectType, IEnumerable<IExcelModuleObject> objects, ExcelSystemOfUnits units, Version sourceVersion, Version targetVersion);
    }
}
