/*
 * Reads a configured type from a sheet that holds a single object, with one row per property
 * instead of one row per object. Read resolves the sheet's property layout for the source version,
 * builds one instance whose members are filled from column 2 of each property's row, and wraps it
 * with any validation results in a single-object ExcelModel.
 */
namespace GARVEREN.DataAccess.Implementation.Readers
{
    using System;
    using System.Collections.Generic;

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

    internal sealed class ExcelInformationWorksheetReader : ExcelBaseWorksheetReader, IExcelWorksheetReader
    {
        public ExcelInformationWorksheetReader(IExcelObjectConfigurator objectConfigurator, IExcelWorksheetInformationForImportService worksheetInformationService, IEnumerable<IExcelTypeReader> typeReaders, IEventService eventService) : base(objectConfigurator, worksheetInformationService, typeReaders, eventService)
        {
        }

        public ExcelWorksheetType ReaderFor => ExcelWorksheetType.Information;

        /// <summary>
        /// The returned model always holds exactly one object; the row status from ReadInternal is
        /// not consulted here.
        /// </summary>
        public ExcelModel Read(IExcelWrapper excelWrapper, Type objectType, ExcelSystemOfUnits units, Version sourceVersion, Version targetVersion)
        {
            Guard.IsNotNull(excelWrapper, nameof(excelWrapper));
            Guard.IsNotNull(objectType, nameof(objectType));
            Guard.IsDefined(units, nameof(units));
            Guard.IsNotNull(sourceVersion, nameof(sourceVersion));
            Guard.IsNotNull(targetVersion, nameof(targetVersion));

            this.EventService.Publish(LogEvent.Trace($"START {nameof(ExcelInformationWorksheetReader)}.{nameof(this.Read)}(IExcelWrapper, {objectType.Name}, {units}, {sourceVersion}, {targetVersion})"));

            IExcelObjectConfiguration configuration = this.ObjectConfigurator.GetConfiguration(objectType);

            var validationErrors = new List<ExcelValidationResult>();
            // Worksheet information is resolved with the source version. Layout problems go into
            // validationErrors, the same list that is later returned in the model.
            WorksheetInformation info = this.WorksheetInformationService.GetWorksheetInformationForImport(excelWrapper, objectType, validationErrors, units, sourceVersion);

            var metaData = new ReaderMetaData(excelWrapper, units, sourceVersion, targetVersion, objectType, info);

            IExcelModuleObject parameter = this.ReadInternal(configuration, validationErrors, metaData);

            this.EventService.Publish(LogEvent.Trace($"END {nameof(ExcelInformationWorksheetReader)}.{nameof(this.Read)}(IExcelWrapper, {objectType.Name}, {units}, {sourceVersion}, {targetVersion})"));

            return new ExcelModel(new[] { parameter }, validationErrors, units);
        }

        private IExcelModuleObject ReadInternal(IExcelObjectConfiguration config, List<ExcelValidationResult> validationErrors, ReaderMetaData metaData)
        {
            var instance = (IExcelModuleObject)Activator.CreateInstance(config.ConfiguredType);
            // The whole sheet forms one object, so the row number is fixed at 1 and the object's
            // name and grouping are both the sheet name.
            instance.RowNumber = 1;
            instance.ObjectGrouping = instance.ObjectName = metaData.ExcelWrapper.CurrentWorksheetName;

            var status = new RowStatus(true, true);

            foreach (IPropertyInformation property in metaData.WorksheetInformation.Properties)
            {
                if (property.Configuration.IsVariableColumn == false)
                {
                    ExcelReaderSupportedTypes readerType = this.DetermineType(property.PropertyType);
                    // The property's RowOrColumnIndex is passed in the row position and the column
                    // is fixed at 2. Each property therefore sits on its own row with its value in
                    // the second column, and only the property's first column entry is used.
                    this.ReadFixedColumn(instance, validationErrors, status, property.Columns[0].RowOrColumnIndex, 2, property, readerType, metaData);
                }
                else
                {
                    // Variable-column properties are skipped with a debug log, leaving that member
                    // at the value the parameterless constructor gave it.
                    this.EventService.Publish(LogEvent.Debug($"{property} is configured as variable, which is not supported by {this.GetType().Name}"));
                    continue;
                }
            }

            return instance;
        }
    }
}
