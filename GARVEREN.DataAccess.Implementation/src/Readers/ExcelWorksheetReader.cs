/*
 * Reads one worksheet into an ExcelModel by turning each row in the range reported by the import
 * information service into an instance of the requested type. Read gets the worksheet information,
 * bundles it with the wrapper, units and versions into a ReaderMetaData, and passes each row index
 * to ReadRow. ReadProperties fills the instance through the base class's column readers, and
 * VerifyEmptyObjectWithVariableColumns recomputes emptiness when variable columns exist. One
 * validation error list is shared across the whole read, so errors from the information service
 * and from every row end up in the returned model. Rows that come back invalid or empty are logged
 * at debug level and left out.
 */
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

namespace GARVEREN.DataAccess.Implementation.Readers
{
    internal sealed class ExcelWorksheetReader : ExcelBaseWorksheetReader, IExcelWorksheetReader
    {
        /// <summary>
        /// ExcelWorksheetReaderRepository indexes readers by this value, so this reader serves the
        /// Default worksheet type.
        /// </summary>
        public ExcelWorksheetType ReaderFor => ExcelWorksheetType.Default;

        public ExcelWorksheetReader(IExcelObjectConfigurator objectConfigurator, IExcelWorksheetInformationForImportService worksheetInformationService, IEnumerable<IExcelTypeReader> typeReaders, IEventService eventService)
            : base(objectConfigurator, worksheetInformationService, typeReaders, eventService)
        {
        }

        public ExcelModel Read(IExcelWrapper excelWrapper, Type objectType, ExcelSystemOfUnits units, Version sourceVersion, Version targetVersion)
        {
            Guard.IsNotNull(excelWrapper, nameof(excelWrapper));
            Guard.IsNotNull(objectType, nameof(objectType));
            Guard.IsDefined(units, nameof(units));
            Guard.IsNotNull(sourceVersion, nameof(sourceVersion));
            Guard.IsNotNull(targetVersion, nameof(targetVersion));

            EventService.Publish(LogEvent.Trace($"START ExcelWorksheetReader.Read(IExcelWrapper, {objectType.Name}, {units}, {sourceVersion}, {targetVersion})"));

            var readerObjects = new List<IExcelModuleObject>();
            var validationErrors = new List<ExcelValidationResult>();
            // validationErrors is passed in so that problems found while locating the sheet layout
            // are kept together with the row errors. Only the source version is used here;
            // targetVersion travels on in the metadata.
            var worksheetInformation = WorksheetInformationService.GetWorksheetInformationForImport(excelWrapper, objectType, validationErrors, units, sourceVersion);
            var metaData = new ReaderMetaData(excelWrapper, units, sourceVersion, targetVersion, objectType, worksheetInformation);

            // Both bounds are inclusive: StartRowIndex 5 and EndRowIndex 7 read rows 5, 6 and 7.
            // If EndRowIndex is below StartRowIndex, no row is read and the model holds only the
            // errors already collected.
            for (var rowIndex = worksheetInformation.StartRowIndex; rowIndex <= worksheetInformation.EndRowIndex; rowIndex++)
            {
                var readerObject = ReadRow(rowIndex, validationErrors, metaData);
                if (readerObject != null)
                {
                    readerObjects.Add(readerObject);
                }
            }

            EventService.Publish(LogEvent.Trace($"END ExcelWorksheetReader.Read(IExcelWrapper, {objectType.Name}, {units}, {sourceVersion}, {targetVersion})"));

            return new ExcelModel(readerObjects, validationErrors, units);
        }

        private IExcelModuleObject ReadRow(int rowIndex, List<ExcelValidationResult> validationErrors, ReaderMetaData metaData)
        {
            // objectType must have a public parameterless constructor and implement
            // IExcelModuleObject; otherwise Activator or the cast throws and the whole read ends.
            var instance = (IExcelModuleObject)Activator.CreateInstance(metaData.ObjectType);
            instance.RowNumber = rowIndex;
            instance.ObjectGrouping = metaData.ExcelWrapper.CurrentWorksheetName;
            // The default name comes from the row index, so row 12 is named "Row #12", and the
            // grouping is the current sheet's name.
            instance.ObjectName = $"Row #{rowIndex}";

            // This RowStatus object is handed to the column readers, and its flags are checked
            // after reading. A row therefore survives only if reading marks it as non-empty and
            // leaves it valid.
            var status = new RowStatus(isValid: true, isEmpty: true);

            ReadProperties(instance, status, rowIndex, validationErrors, metaData);

            status = VerifyEmptyObjectWithVariableColumns(instance, status, metaData);

            // Both conditions are required. A row with any invalid cell is dropped even when it
            // holds data, and a valid row without data is dropped too. The row's validation errors
            // stay in the shared list either way.
            if (status.IsValid && !status.IsEmpty)
            {
                return instance;
            }

            EventService.Publish(LogEvent.Debug($"Object read from row #{rowIndex} is invalid and/or empty."));

            return null;
        }

        /// <summary>
        /// Properties are read in the order WorksheetInformation lists them. DetermineType chooses
        /// the reader category from each property's type before the column kind decides how the
        /// cell is fetched.
        /// </summary>
        private void ReadProperties(IExcelModuleObject instance, RowStatus status, int rowIndex, List<ExcelValidationResult> validationErrors, ReaderMetaData metaData)
        {
            foreach (var property in metaData.WorksheetInformation.Properties)
            {
                var supportedType = DetermineType(property.PropertyType);

                if (property.Configuration.IsVariableColumn)
                {
                    ReadVariableColumn(instance, validationErrors, status, rowIndex, property, supportedType, metaData);
                }
                else
                {
                    // A fixed-column property uses only its first listed column. Columns must
                    // therefore hold at least one entry, or the indexing throws.
                    ReadFixedColumn(instance, validationErrors, status, rowIndex, property.Columns[0].RowOrColumnIndex, property, supportedType, metaData);
                }
            }
        }

        /// <summary>
        /// When any property is a variable column, emptiness is recomputed from the filled instance
        /// through IsEmptyObject, replacing what the readers recorded, and validity is carried over
        /// unchanged. Without variable columns, the status from reading is returned as it is.
        /// </summary>
        private RowStatus VerifyEmptyObjectWithVariableColumns(IExcelModuleObject instance, RowStatus status, ReaderMetaData metaData)
        {
            var hasVariableColumns = metaData.WorksheetInformation.Properties.Any(property => property.Configuration.IsVariableColumn);

            if (hasVariableColumns)
            {
                var isEmpty = IsEmptyObject(instance, metaData.WorksheetInformation);
                return new RowStatus(status.IsValid, isEmpty);
            }

            return status;
        }
    }
}
