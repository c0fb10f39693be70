/*
 * Writes objects into one worksheet as several tables placed side by side, so that more objects
 * than the sheet's row limit allows are spread over blocks of columns. Write works out how many
 * tables are needed and how many fit, and fails before writing if they don't. It then writes
 * headers into an empty sheet, fills each table block and converts each block into a table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Events;
using GARVEREN.Infrastructure.Exceptions;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Implementation.Information;
using GARVEREN.DataAccess.Implementation.Writers.TypeWriters;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Excel;

namespace GARVEREN.DataAccess.Implementation.Writers
{
    internal sealed class ExcelWorksheetMultipleTablesWriter : ExcelBaseWorksheetWriter, IExcelWorksheetWriter
    {
        public ExcelWorksheetMultipleTablesWriter(IExcelWorksheetInformationForExportService worksheetInformationService, IEnumerable<IExcelTypeWriter> typeWriters, IEventService eventService)
            : base(worksheetInformationService, typeWriters, eventService)
        {
        }

        public override ExcelWorksheetType SupportedWorksheetType => ExcelWorksheetType.MultipleTables;

        public void Write(IExcelWrapper wrapper, Type excelObjectType, IEnumerable<IExcelModuleObject> objects, ExcelSystemOfUnits units,
            Version sourceVersion, Version targetVersion)
        {
            Guard.IsNotNull(wrapper, nameof(wrapper));
            Guard.IsNotNull(excelObjectType, nameof(excelObjectType));
            IExcelModuleObject[] excelObjects = Guard.IsNotNull(objects, nameof(objects)).ToArray();

            WorksheetInformation worksheetInformation = WorksheetInformationService.GetWorksheetInformationForExport(excelObjectType, excelObjects, units, targetVersion);

            // Compute how many tables will fit inside the worksheet
            int tableCount = (int) Math.Ceiling((double) excelObjects.Length / (worksheetInformation.WorksheetRowLimit - 1));
            int columnCount = worksheetInformation.Properties.Sum(property => property.Columns.Count(column => column.CanBeWritten));
            // Each table spans columnCount columns plus one empty separator column. With 10
            // writable columns and a column limit of 50, floor(50 / 11) = 4 tables fit. tableCount
            // is the number of objects over WorksheetRowLimit - 1, rounded up, so 2500 objects
            // with a limit of 1001 need 3.
            int maxTableCount = (int) Math.Floor((double) worksheetInformation.WorksheetColumnLimit / (columnCount + 1));

            // The check runs before headers or data are written, so an oversized export stops
            // before this method writes anything.
            if (tableCount > maxTableCount)
            {
                throw new StructuralAnalysisFormatException($"The amount of data for {wrapper.CurrentWorksheetName} is too much to be exported without losing data.");
            }

            WriterMetaData metaData = new WriterMetaData(wrapper, worksheetInformation, units, sourceVersion, targetVersion);
            ExcelWorksheetDimension dimensions = GetUpdatedSheetDimensionsAfterHeaders(metaData, tableCount, columnCount);

            WriteObjects(excelObjects, metaData, tableCount, columnCount);
        }

        private ExcelWorksheetDimension GetUpdatedSheetDimensionsAfterHeaders(WriterMetaData metaData, int tableCount, int columnCount)
        {
            ExcelWorksheetDimension dimensions = metaData.ExcelWrapper.GetDimensionOfCurrentWorksheet();

            if (dimensions == null || dimensions.Rows == 0)
            {
                WriteHeaders(metaData, ExcelWorksheetType.MultipleTables, tableCount, columnCount);
                dimensions = metaData.ExcelWrapper.GetDimensionOfCurrentWorksheet();
            }

            return dimensions;
        }

        private void WriteObjects(IExcelModuleObject[] excelObjects, WriterMetaData metaData, int tableCount, int columnCount)
        {
            int tableRowCount = metaData.WorksheetInformation.WorksheetRowLimit - 1;

            for (int tableIndex = 0; tableIndex < tableCount; tableIndex++)
            {
                // Each table takes the next WorksheetRowLimit - 1 objects; only the last table can
                // be shorter.
                IExcelModuleObject[] tableExcelObjects = excelObjects.Skip(tableIndex * tableRowCount).Take(tableRowCount).ToArray();
                int rowIndex = 1;
                // With 10 columns, table 0 starts at offset 0 and table 1 at offset 11, which
                // leaves one empty column between them.
                int startColumnIndex = tableIndex * (columnCount + 1);
                int endColumnIndex = startColumnIndex + columnCount;

                for (int excelObjectArrayIndex = 0; excelObjectArrayIndex < tableExcelObjects.Length; excelObjectArrayIndex++)
                {
                    IExcelModuleObject excelObject = tableExcelObjects[excelObjectArrayIndex];
                    // Rows restart at 1 in every table. After the loop, rowIndex keeps the last
                    // object's row and sets the bottom of the table range.
                    rowIndex = excelObjectArrayIndex + 1;

                    foreach (IPropertyInformation propertyInformation in metaData.WorksheetInformation.Properties)
                    {
                        // WriteObject places values by each column's RowOrColumnIndex in the
                        // shared property information. That index is shifted into this block for
                        // the write and shifted back at once; without the reset, offsets would add
                        // up over properties, objects and tables.
                        UpdatePropertyInformationColumnIndex(propertyInformation, startColumnIndex);
                        WriteObject(rowIndex, excelObject, propertyInformation, metaData);
                        ResetPropertyInformationColumnIndex(propertyInformation, startColumnIndex);
                    }
                }

                // The range from row 1 to rowIndex + 1 includes the one row held back from the
                // limit. With 10 columns and 3 objects, table 1 covers rows 1 to 4 and columns 12
                // to 21.
                metaData.ExcelWrapper.AutoFitColumns(1, startColumnIndex + 1, rowIndex + 1, endColumnIndex);
                metaData.ExcelWrapper.ConvertRangeToTable(1, startColumnIndex + 1, rowIndex + 1, endColumnIndex);
            }
        }

        /// <summary>
        /// Shifts every column of the property, writable or not, so it must be paired with
        /// ResetPropertyInformationColumnIndex using the same offset.
        /// </summary>
        private void UpdatePropertyInformationColumnIndex(IPropertyInformation property, int startColumnIndex)
        {
            foreach (IColumnInformation columnInformation in property.Columns)
            {
                columnInformation.RowOrColumnIndex += startColumnIndex;
            }
        }

        private void ResetPropertyInformationColumnIndex(IPropertyInformation property, int startColumnIndex)
        {
            foreach (IColumnInformation columnInformation in property.Columns)
            {
                columnInformation.RowOrColumnIndex -= startColumnIndex;
            }
        }
        
        /// <summary>
        /// Any property that the base writer sends to variable columns makes a multiple-table
        /// export fail with this exception.
        /// </summary>
        internal override void WriteArrayAsVariableColumns(int rowIndex, Array arrayValue, IPropertyInformation property, WriterMetaData metaData)
        {
            throw new StructuralAnalysisFormatException("Variable columns are not supported for multiple table sheets.");
        }
    }
}
