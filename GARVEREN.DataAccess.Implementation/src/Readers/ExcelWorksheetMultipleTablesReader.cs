/*
 * Reads a sheet laid out as several identical tables placed side by side, where each row of each
 * table produces one object. Read resolves the column layout once, works out how many tables fit
 * across the sheet's used width, then scans the same row range for every table. ReadRow builds
 * each object, using ReadProperties to shift every property's column by the table's offset, and
 * drops the row when it ends up invalid or empty.
 */
namespace GARVEREN.DataAccess.Implementation.Readers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GARVEREN.DataAccess.Contracts;
    using GARVEREN.DataAccess.Excel;
    using GARVEREN.DataAccess.Implementation.Information;
    using GARVEREN.DataAccess.Implementation.Readers.Infrastructure;
    using GARVEREN.DataAccess.Implementation.Readers.TypeReaders;
    using GARVEREN.DataAccess.Models;
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Infrastructure;
    using GARVEREN.DataAccess.Models.Interfaces;
    using GARVEREN.Infrastructure;
    using GARVEREN.Infrastructure.Events;
    using GARVEREN.Infrastructure.Exceptions;

    internal sealed class ExcelWorksheetMultipleTablesReader : ExcelBaseWorksheetReader, IExcelWorksheetReader
    {
        public ExcelWorksheetMultipleTablesReader(
            IExcelObjectConfigurator objectConfigurator,
            IExcelWorksheetInformationForImportService worksheetInformationService,
            IEnumerable<IExcelTypeReader> typeReaders,
            IEventService eventService)
            : base(objectConfigurator, worksheetInformationService, typeReaders, eventService)
        {
        }

        public ExcelWorksheetType ReaderFor => ExcelWorksheetType.MultipleTables;

        public ExcelModel Read(IExcelWrapper excelWrapper, Type objectType, ExcelSystemOfUnits units, Version sourceVersion, Version targetVersion)
        {
            Guard.IsNotNull(excelWrapper, nameof(excelWrapper));
            Guard.IsNotNull(objectType, nameof(objectType));
            Guard.IsDefined(units, nameof(units));
            Guard.IsNotNull(sourceVersion, nameof(sourceVersion));
            Guard.IsNotNull(targetVersion, nameof(targetVersion));

            this.EventService.Publish(LogEvent.Trace($"START {nameof(ExcelWorksheetMultipleTablesReader)}.{nameof(this.Read)}(IExcelWrapper, {objectType.Name}, {units}, {sourceVersion}, {targetVersion})"));

            var readObjects = new List<IExcelModuleObject>();
            var validationErrors = new List<ExcelValidationResult>();

            // Columns are resolved against the source version here, like the information sheet
            // reader, which uses the source version.
            WorksheetInformation info = this.WorksheetInformationService.GetWorksheetInformationForImport(excelWrapper, objectType, validationErrors, units, sourceVersion);

            // The number of columns per table is the total column count across all properties.
            var tableCount = this.DetermineTableCount(excelWrapper, info.Properties.Sum(property => property.Columns.Count));
            this.EventService.Publish(LogEvent.Debug($"Determined that sheet '{excelWrapper.CurrentWorksheetName}' has {tableCount} tables."));

            var metaData = new ReaderMetaData(excelWrapper, units, sourceVersion, targetVersion, objectType, info);

            for (int i = 0; i < tableCount; i++)
            {
                this.EventService.Publish(LogEvent.Debug($"Reading table #{i + 1}"));

                // Every table is read over the same inclusive row range from the worksheet
                // information. Objects are collected table by table, then row by row.
                for (int row = info.StartRowIndex; row <= info.EndRowIndex; row++)
                {
                    IExcelModuleObject materialPropertyObject = this.ReadRow(i, row, validationErrors, metaData);
                    // ReadRow returns null for invalid or empty rows, and these are left out of
                    // the model.
                    if (materialPropertyObject != null)
                    {
                        readObjects.Add(materialPropertyObject);
                    }
                }
            }

            this.EventService.Publish(LogEvent.Trace($"END {nameof(ExcelWorksheetMultipleTablesReader)}.{nameof(this.Read)}(IExcelWrapper, {objectType.Name}, {units}, {sourceVersion}, {targetVersion})"));

            return new ExcelModel(readObjects, validationErrors, units);
        }

        /// <summary>
        /// Each table is taken to occupy columnsPerTable columns plus one separator column; the
        /// sheet's end column is divided by that stride and rounded half away from zero. With 4
        /// columns per table the stride is 5: an end column of 14 gives 2.8, so 3 tables, and 12
        /// gives 2.4, so 2. When the end column does not exceed the stride, such as 5, the result
        /// is 1.
        /// </summary>
        private int DetermineTableCount(IExcelWrapper wrapper, int columnsPerTable)
        {
            ExcelWorksheetDimension dimension = wrapper.GetDimensionOfCurrentWorksheet();

            if (columnsPerTable + 1 < dimension.EndColumn)
            {
                return (int)Math.Round((double)dimension.EndColumn / (double)(columnsPerTable + 1), MidpointRounding.AwayFromZero);
            }

            return 1;
        }

        private IExcelModuleObject ReadRow(int tableIndex, int rowIndex, List<ExcelValidationResult> validationErrors, ReaderMetaData metaData)
        {
            var instance = (IExcelModuleObject)Activator.CreateInstance(metaData.ObjectType);
            instance.RowNumber = rowIndex;
            // Table 0 gets no number suffix, and later tables get their one-based number. For a
            // sheet named Mat, row 5 of the first table gets "Mat - tblMat" and "tblMat_5", while
            // the second table gives "Mat - tblMat2" and "tblMat2_5".
            instance.ObjectGrouping = $"{metaData.ExcelWrapper.CurrentWorksheetName} - tbl{metaData.ExcelWrapper.CurrentWorksheetName}{(tableIndex == 0 ? string.Empty : (tableIndex + 1).ToString())}";
            instance.ObjectName = $"tbl{metaData.ExcelWrapper.CurrentWorksheetName}{(tableIndex == 0 ? string.Empty : (tableIndex + 1).ToString())}_{rowIndex}";

            var status = new RowStatus(true, true);

            // ReadFixedColumn receives this status, and the instance is returned only if the
            // status ends valid and not empty.
            this.ReadProperties(instance, status, tableIndex, rowIndex, validationErrors, metaData);

            if (status.IsValid && status.IsEmpty == false)
            {
                return instance;
            }

            this.EventService.Publish(LogEvent.Debug($"Object read from table #{tableIndex + 1} and row #{rowIndex} is not valid and/or empty"));

            return null;
        }

        private void ReadProperties(IExcelModuleObject instance, RowStatus status, int tableIndex, int rowIndex, List<ExcelValidationResult> validationErrors, ReaderMetaData metaData)
        {
            // This stride matches DetermineTableCount: all property columns plus one separator.
            // With 4 columns, table index 2 adds 10 to each property's column index.
            var offset = metaData.WorksheetInformation.Properties.Sum(property => property.Columns.Count) + 1;
            var totalOffset = tableIndex * offset;

            foreach (IPropertyInformation property in metaData.WorksheetInformation.Properties)
            {
                ExcelReaderSupportedTypes readerType = this.DetermineType(property.PropertyType);

                if (property.Configuration.IsVariableColumn == false)
                {
                    // Only the property's first column index is used; the offset moves it into the
                    // current table.
                    this.ReadFixedColumn(instance, validationErrors, status, rowIndex, property.Columns[0].RowOrColumnIndex + totalOffset, property, readerType, metaData);
                }
                else
                {
                    // Throwing here aborts the whole sheet read, unlike the information reader,
                    // which skips such properties.
                    throw new StructuralAnalysisFormatException("Variable columns are not supported for multiple table sheets.");
                }
            }
        }
    }
}
