/*
 * Declares writing a sequence of module objects to a stream in a chosen system of units, with both
 * a source and a target version supplied.
 */
namespace GARVEREN.DataAccess.Contracts
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Interfaces;

    internal interface IExcelDocumentWriter
    {
        void Write(Stream stream, IEnumerable<IExcelModuleObject> objects, ExcelSystemOfUnits units, Version sourceVersion, Version targetVersion);
    }
}
