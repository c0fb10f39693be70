/*
 * Declares the disposable contract for reading and writing a workbook. A caller first opens a
 * stream or creates a new workbook, then picks a current worksheet by name. Cell reads and writes,
 * column fitting and table formatting all act on that sheet, and the result is saved back to a
 * stream.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace GARVEREN.DataAccess.Excel
{
    internal interface IExcelWrapper : IDisposable
    {
        void Open(Stream excelStream);
        void CreateNew(String firstWorksheetName);
        void CreateWorksheet(String worksheetName);
        String CurrentWorksheetName { get; }

        ExcelWorksheetDimension GetDimensionOfCurrentWorksheet();

        String GetStringValue(Int32 row, Int32 column);
        TValue GetValue<TValue>(Int32 row, Int32 column);
        Object GetValue(Int32 row, Int32 column);

        Stream Save();
        void SaveAs(Stream saveTo);
        /// <summary>
        /// Returns whether a sheet with that name was found and made the current one.
        /// </summary>
        Boolean SetCurrentWorksheet(String worksheetName);
        void SetValue<TValue>(Int32 row, Int32 column, TValue value, String format = null);
        
        IReadOnlyList<String> GetWorksheetNames();
        
        void AutoFitColumns();
        void AutoFitColumns(Int32 startRowIndex, Int32 startColumnIndex, Int32 endRowIndex, Int32 endColumnIndex);
        void ConvertCurrentSheetToTable();
        void ConvertRangeToTable(Int32 startRowIndex, Int32 startColumnIndex, Int32 endRowIndex, Int32 endColumnIndex);
    }
}
