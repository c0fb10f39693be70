/*
 * Implements the workbook contract on top of an EPPlus ExcelPackage. Open or CreateNew binds a
 * package to a stream. The worksheet field tracks the current sheet, and the cell, fit and table
 * calls all dereference it, so a sheet must be selected or created before they run. Worksheets are
 * looked up through a name-keyed cache that is built lazily from the workbook and reset when a
 * package is opened or a sheet is added. Save writes back into the stream the package was opened
 * on, while SaveAs writes to another writable stream.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using OfficeOpenXml;
using OfficeOpenXml.Table;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Excel.Wrappers
{
    internal sealed class EPPlusWrapper : IExcelWrapper, IDisposable
    {
        private ExcelPackage package;
        /// <summary>
        /// The stream the package was opened on; Save writes into it and returns it.
        /// </summary>
        private Stream stream;
        private ExcelWorksheet worksheet;
        /// <summary>
        /// Cache of worksheets keyed by name; when it is null, the next lookup rebuilds it.
        /// </summary>
        private Dictionary<String, ExcelWorksheet> worksheetDictionary;



        public void Open(Stream excelStream)
        {
            Guard.IsNotNull(excelStream, nameof(excelStream));

            // Clears the name cache so that later lookups reflect the newly opened workbook.
            this.worksheetDictionary = null;
            this.package = new ExcelPackage(excelStream);
            this.stream = excelStream;
        }

        public void CreateNew(String firstWorksheetName)
        {
            Guard.IsNotNullOrWhiteSpace(firstWorksheetName, nameof(firstWorksheetName));

            // A new workbook lives in a fresh MemoryStream, which Save later returns.
            Open(new MemoryStream());
            CreateWorksheet(firstWorksheetName);
        }

        public Boolean SetCurrentWorksheet(String worksheetName)
        {
            Guard.IsNotNullOrWhiteSpace(worksheetName, nameof(worksheetName));

            // If the name is not found, the current worksheet becomes null, and the cell calls
            // then have no sheet to act on.
            this.worksheet = GetWorksheet(worksheetName);
            return this.worksheet != null;
        }

        internal ExcelWorksheet GetWorksheet(String worksheetName)
        {
            // The cache is rebuilt when it is missing or empty, and ToDictionary's default
            // comparer makes name lookups case-sensitive.
            if (this.worksheetDictionary == null || !this.worksheetDictionary.Any())
            {
                this.worksheetDictionary = this.package.Workbook.Worksheets
                    .ToDictionary(worksheet => worksheet.Name);
            }            
            // An unknown name yields null rather than an exception, and SetCurrentWorksheet turns
            // that null into false.
            return this.worksheetDictionary.TryGetValue(worksheetName, out var foundWorksheet)
                ? foundWorksheet
                : null;
        }

        public void CreateWorksheet(String worksheetName)
        {
            // Reuses an existing sheet with the same name instead of adding another one, and makes
            // the sheet current in either case.
            this.worksheet = GetWorksheet(worksheetName) 
                ?? this.package.Workbook.Worksheets.Add(worksheetName);

            // Drops the cache so that the next lookup includes the sheet just added.
            this.worksheetDictionary = null;
        }

        public String CurrentWorksheetName
        {
            get { return this.worksheet?.Name; }
        }

        public ExcelWorksheetDimension GetDimensionOfCurrentWorksheet()
        {
            // An empty sheet has a null Dimension, so all four bounds become 0, which
            // ExcelWorksheetDimension reports as zero rows and columns.
            var dimension = this.worksheet.Dimension;
            return new ExcelWorksheetDimension
            {
                EndColumn = dimension?.End?.Column ?? 0,
                EndRow = dimension?.End?.Row ?? 0,
                StartColumn = dimension?.Start?.Column ?? 0,
                StartRow = dimension?.Start?.Row ?? 0,
            };
        }

        public String GetFormattedStringValue(Int32 row, Int32 column)
        {
            // Returns the cell's displayed text after number formatting has been applied, whereas
            // GetStringValue converts the raw value.
            return this.worksheet.Cells[row, column].Text?.Trim();
        }

        public String GetStringValue(Int32 row, Int32 column)
        {            
            // Converts the raw cell value to a string through EPPlus; the null-conditional
            // operator passes a null result through without trimming.
            return GetValue<String>(row, column)?.Trim();
        }

        public TValue GetValue<TValue>(Int32 row, Int32 column)
        {
            return this.worksheet.GetValue<TValue>(row, column);
        }

        public Object GetValue(Int32 row, Int32 column)
        {
            return this.worksheet.GetValue(row, column);
        }

        public Stream Save()
        {
            Guard.IsNotNull(this.package, nameof(this.package));
            Guard.IsNotNull(this.stream, nameof(this.stream));

            // Requires an open package, which means Open or CreateNew must have run; the stream
            // returned is the same one that was given to Open.
            this.package.Save(); // Speichert bereits im übergebenen Stream.

            return this.stream;
        }

        public void SaveAs(Stream saveTo)
        {
            Guard.IsNotNull(this.package, nameof(this.package));            
            Guard.IsNotNull(saveTo, nameof(saveTo));
            Guard.IsWritable(saveTo, nameof(saveTo));

            this.package.SaveAs(saveTo);
        }

        public void SetValue<TValue>(Int32 row, Int32 column, TValue value, String format = null)
        {
            // When a format is given, it is set on the cell's style before the value is stored;
            // without a format, the value goes in through the worksheet's SetValue.
            if (!String.IsNullOrWhiteSpace(format))
            {
                var cell = this.worksheet.Cells[row, column];
                cell.Style.Numberformat.Format = format;
                cell.Value = value;
            }
            else
            {
                this.worksheet.SetValue(row, column, value);
            }
        }

        public IReadOnlyList<String> GetWorksheetNames()
        {
            // Names are read from the workbook itself rather than from the cache, so the list
            // includes every sheet added since the last lookup.
            return this.package.Workbook.Worksheets.Select(worksheet => worksheet.Name).ToArray();
        }


        public void AutoFitColumns()
        {
            var dimension = this.worksheet.Dimension;
            // Fits the used area; an empty sheet has a null Dimension and nothing to fit.
            if (dimension == null)
            {
                return;
            }
            AutoFitColumns(dimension.Start.Row, dimension.Start.Column, dimension.End.Row, dimension.End.Column);
        }

        public void AutoFitColumns(Int32 startRowIndex, Int32 startColumnIndex, Int32 endRowIndex, Int32 endColumnIndex)
        {
            // Rows and columns count from 1, and the range includes both the start cell and the
            // end cell.
            var range = this.worksheet.Cells[startRowIndex, startColumnIndex, endRowIndex, endColumnIndex];
            try
            {
                // Nicht auf jeder Plattform machbar.
                range.AutoFitColumns();
            }
            catch (PlatformNotSupportedException exception)
            {
                // On platforms without support, the exception is only traced and swallowed, so the
                // column widths stay unchanged and the call still succeeds.
                Trace.WriteLine($"AutoFitColumns not applied to sheet, because not supported on this platform: {exception}");
            }
        }

        // Als Tabelle formatierung.
        public void ConvertCurrentSheetToTable()
        {
            var dimension = this.worksheet.Dimension;
            // A sheet with no cells has no used range, so no table is created.
            if (dimension == null)
            {
                return;
            }
            ConvertRangeToTable(dimension.Start.Row, dimension.Start.Column, dimension.End.Row, dimension.End.Column);
        }

        public void ConvertRangeToTable(Int32 startRowIndex, Int32 startColumnIndex, Int32 endRowIndex, Int32 endColumnIndex)
        {            
            var range = this.worksheet.Cells[startRowIndex, startColumnIndex, endRowIndex, endColumnIndex];
            // The base name is tbl followed by the letters, digits, underscores and dots of the
            // sheet name; a sheet named Sales Q1 gives tblSalesQ1.
            var tableName = "tbl" + new String(this.worksheet.Name
                .Where(c => Char.IsLetterOrDigit(c) || c == '_' || c == '.').ToArray());

            // Counts the existing tables whose names start with the base name and appends that
            // count plus one; with tblSalesQ1 already present, the next table is named
            // tblSalesQ12.
            var similarTables = this.worksheet.Tables.Count(table => table.Name.StartsWith(tableName));
            if (similarTables > 0)
            {
                tableName = $"{tableName}{similarTables + 1}";
            }
            CreateTable(range, tableName);
        }

        private void CreateTable(ExcelRange range, String tableName)
        {
            var table = this.worksheet.Tables.Add(range, tableName);
            table.TableStyle = TableStyles.Medium2;
            table.ShowRowStripes = true;
            // With the header shown, the first row of the range serves as the column headers of
            // the table.
            table.ShowHeader = true;
            table.ShowFilter = true;
        }


        public void Dispose()
        {
            // Repeated calls are harmless because the package is set to null after the first one.
            // Only the package is disposed here, and the stream field is left as it is.
            if (this.package == null)
            {
                return;
            }

            this.package.Dispose();
            this.package = null;
        }
    }
}
