/*
 * Reads two workbook-wide settings, the unit system and the compatibility version, each through a
 * wrapper and an object configurator.
 */
using System;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Implementation
{
    internal interface IExcelMetaDataReaderService
    {
        ExcelSystemOfUnits ReadSystemOfUnits(IExcelWrapper wrapper, IExcelObjectConfigurator objectConfigurator);
        Version ReadCompatibilityVersion(IExcelWrapper wrapper, IExcelObjectConfigurator objectConfigurator);
    }
}
