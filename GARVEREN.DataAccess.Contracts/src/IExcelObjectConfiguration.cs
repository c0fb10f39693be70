/*
 * Describes how one object type is laid out as a worksheet: its name, position, sheet type, export
 * and import switches, and a version range. It extends the generic object configuration, typed to
 * per-property configurations.
 */
namespace GARVEREN.DataAccess.Contracts
{
    using System;

    using GARVEREN.Infrastructure.Configuration;
    using GARVEREN.DataAccess.Models.Infrastructure;

    internal interface IExcelObjectConfiguration : IObjectConfiguration<IExcelObjectPropertyConfiguration>
    {
        string Worksheet { get; }

        int WorksheetOrder { get; }

        /// <summary>
        /// Gets the type of the worksheet.
        /// </summary>
        ExcelWorksheetType WorksheetType { get; }

        bool Export { get; }

        bool Import { get; }

        Version MinimumVersion { get; }

        Version MaximumVersion { get; }
    }
}
