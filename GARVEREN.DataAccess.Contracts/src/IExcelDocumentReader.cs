/*
 * Declares reading a stream into an ExcelModel for a requested target version.
 */
namespace GARVEREN.DataAccess.Contracts
{
    using System;
    using System.IO;

    using GARVEREN.DataAccess.Models;

    internal interface IExcelDocumentReader
    {
        ExcelModel Read(Stream file, Version targetVersion);
    }
}
