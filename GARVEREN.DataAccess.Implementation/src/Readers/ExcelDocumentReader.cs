/*
 * Reads an Excel workbook stream into an ExcelModel in several passes that share the wrapper's
 * state. The public Read opens the stream in the wrapper, takes the unit system and compatibility
 * version from the file's metadata, and checks worksheet names against the configured types. The
 * private Read then handles each configured type: it selects that type's worksheet on the wrapper
 * and merges what the matching worksheet reader returns into the growing model. The merged objects
 * are sorted by dependency, passed through model manipulations for the target version, and finally
 * validated for import.
 */
namespace GARVEREN.DataAccess.Implementation.Readers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using GARVEREN.DataAccess.Contracts;
    using GARVEREN.DataAccess.Excel;
    using GARVEREN.DataAccess.Models;
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Infrastructure;
    using GARVEREN.DataAccess.Models.Interfaces;
    using GARVEREN.DataAccess.Validation.Interfaces;
    using GARVEREN.DataAccess.Validation.Messages;
    using GARVEREN.Infrastructure;
    using GARVEREN.Infrastructure.Events;

    using GARVEREN.DataAccess.Implementation.Manipulation;
    using GARVEREN.DataAccess.Implementation.Readers.Infrastructure;
    using GARVEREN.DataAccess.Implementation.Services.Sorting;

    /// <summary>
    /// All ten collaborators are injected. The wrapper holds state: the workbook it opens and the
    /// current worksheet it selects are what the worksheet readers read from.
    /// </summary>
    internal sealed class ExcelDocumentReader : IExcelDocumentReader
    {
        private readonly IEventService eventService;
        private readonly IExcelMetaDataReaderService metaDataReaderService;
        private readonly IExcelModelService excelModelService;
        private readonly IWorksheetNameValidator worksheetNameValidator;
        private readonly IExcelWorksheetReaderRepository readerRepository;
        private readonly IExcelWrapper wrapper;
        private readonly IExcelObjectConfigurator objectConfigurator;
        private readonly IExcelValidator validator;
        private readonly IExcelModelManipulator modelManipulator;
        private readonly IExcelSortService sortService;

        public ExcelDocumentReader(
            IExcelWorksheetReaderRepository readerRepository,
            IExcelWrapper wrapper,
            IExcelModelService excelModelService,
            IWorksheetNameValidator worksheetNameValidator,
            IExcelObjectConfigurator objectConfigurator,
            IExcelMetaDataReaderService metaDataReaderService,
            IEventService eventService,
            IExcelValidator validator,
            IExcelModelManipulator modelManipulator,
            IExcelSortService sortService)
        {
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
            this.metaDataReaderService = Guard.IsNotNull(metaDataReaderService, nameof(metaDataReaderService));
            this.readerRepository = Guard.IsNotNull(readerRepository, nameof(readerRepository));
            this.wrapper = Guard.IsNotNull(wrapper, nameof(wrapper));
            this.excelModelService = Guard.IsNotNull(excelModelService, nameof(excelModelService));
            this.worksheetNameValidator = Guard.IsNotNull(worksheetNameValidator, nameof(worksheetNameValidator));
            this.objectConfigurator = Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
            this.validator = Guard.IsNotNull(validator, nameof(validator));
            this.modelManipulator = Guard.IsNotNull(modelManipulator, nameof(modelManipulator));
            this.sortService = Guard.IsNotNull(sortService, nameof(sortService));
        }

        /// <summary>
        /// Problems found before reading, such as bad worksheet names or an unsupported version,
        /// are stored as results inside the model instead of being thrown. Reading continues, and
        /// callers see these problems alongside the data.
        /// </summary>
        public ExcelModel Read(Stream file, Version targetVersion)
        {
            Guard.IsReadable(file, nameof(file));
            Guard.IsNotNull(targetVersion, nameof(targetVersion));

            this.eventService.Publish(LogEvent.Trace($"START {nameof(ExcelDocumentReader)}.{nameof(this.Read)}(Stream, {targetVersion})"));

            // This must come before every metadata and worksheet call, because those read from the
            // workbook the wrapper holds.
            this.wrapper.Open(file);

            ExcelSystemOfUnits units =
                this.metaDataReaderService.ReadSystemOfUnits(this.wrapper, this.objectConfigurator);
            Version garverenVersion = this.metaDataReaderService.ReadCompatibilityVersion(this.wrapper, this.objectConfigurator);

            this.eventService.Publish(LogEvent.Debug($"Determined {nameof(ExcelSystemOfUnits)} from file: {units}"));
            this.eventService.Publish(LogEvent.Debug($"Determined GARVEREN version from file: {garverenVersion}"));

            var configuredTypes = this.objectConfigurator.GetConfiguredTypes();

            var validationResults = new List<ExcelValidationResult>(
                this.worksheetNameValidator.Validate(this.wrapper, configuredTypes));

            // A file newer than the last entry of SupportedGarverenVersions is not rejected. An
            // Error result is recorded and the version is clamped to that entry, so the worksheet
            // readers and validation use the clamped value as the source version.
            if (garverenVersion > ExcelConstants.SupportedGarverenVersions.Last())
            {
                var message =
                    $"GARVEREN version '{garverenVersion}' is not supported. The latest supported version by this module is '{ExcelConstants.SupportedGarverenVersions.Last()}'. We will attempt to process the file as '{ExcelConstants.SupportedGarverenVersions.Last()}', but the resulting data may be incorrect or incomplete.";

                this.eventService.Publish(LogEvent.Warn(message));

                validationResults.Add(new ExcelValidationResult(
                    new ExcelWorksheetIdentifier("Model"),
                    new ExcelValidationMessageBase("Version", message, "ERR_VERSION"),
                    ExcelValidationMessageSeverity.Error));

                garverenVersion = ExcelConstants.SupportedGarverenVersions.Last();
            }

            // The model starts with no objects so that each type's read can be merged into it. The
            // validation results gathered so far are carried in this seed model.
            var model = new ExcelModel(new IExcelObject[0], validationResults, units);

            this.eventService.Publish(LogEvent.Info($"Reading GARVEREN v{garverenVersion} as v{targetVersion} and {units} unit system."));

            // Types are read in the order GetConfiguredTypes returns them. Each call returns a new
            // model that replaces the previous one.
            foreach (var configuredType in configuredTypes)
            {
                model = this.Read(configuredType, model, units, garverenVersion, targetVersion);
            }

            // Sorting runs only after every configured type has been merged, so it sees the
            // complete object list.
            IList<IExcelModuleObject> sortedModuleObjects =
                this.sortService.SortByDependencies(model.Objects.ToList());

            IList<IExcelModuleObject> mutatedModuleObjects =
                this.modelManipulator.PerformModelManipulations(sortedModuleObjects, targetVersion);

            // The manipulated objects replace the read ones, while the collected validation errors
            // and the unit system are carried over.
            model = new ExcelModel(
                mutatedModuleObjects.ToList(), 
                model.ValidationErrors, 
                model.SystemOfUnits);

            this.eventService.Publish(LogEvent.Info($"Validating imported file as GARVEREN v{targetVersion}"));

            // Receives both the target version and the file version, which may have been clamped
            // above.
            model = this.validator.ValidateForImport(model, targetVersion, garverenVersion);

            this.eventService.Publish(LogEvent.Trace($"END {nameof(ExcelDocumentReader)}.{nameof(this.Read)}(Stream, {targetVersion})"));
            return model;
        }

        /// <summary>
        /// Returns the incoming model unchanged when the type is not set for import, when its
        /// version range excludes the target version, or when its worksheet cannot be selected.
        /// Otherwise it merges in the worksheet reader's result.
        /// </summary>
        private ExcelModel Read(Type type, ExcelModel model, ExcelSystemOfUnits units, Version sourceVersion, Version targetVersion)
        {
            var configuration = this.objectConfigurator.GetConfiguration(type);

            if (configuration.Import == false)
            {
                this.eventService.Publish(
                    LogEvent.Debug(configuration.ConfiguredType.Name + " is not configured for import, skipping..."));
                return model;
            }

            // The range is inclusive at both ends. A type with MinimumVersion 1.0 and
            // MaximumVersion 2.0 is read for targets 1.0 and 2.0 but skipped for 2.1.
            if (!(configuration.MinimumVersion <= targetVersion) || !(targetVersion <= configuration.MaximumVersion))
            {
                this.eventService.Publish(
                    LogEvent.Debug(
                        $"{configuration.ConfiguredType.Name} is not compatible with {targetVersion}, skipping... ({configuration.MinimumVersion}-{configuration.MaximumVersion})"));
                return model;
            }

            var worksheetReader = this.readerRepository.Get(configuration.WorksheetType);

            // The worksheet reader reads from the wrapper's current worksheet, so it runs only
            // after SetCurrentWorksheet succeeds. When that call returns false, the type adds
            // nothing and no message is added here.
            if (this.wrapper.SetCurrentWorksheet(configuration.Worksheet))
            {
                this.eventService.Publish(LogEvent.Info("Processing sheet " + configuration.Worksheet));
                model = this.excelModelService.Merge(
                    model,
                    worksheetReader.Read(this.wrapper, type, units, sourceVersion, targetVersion));
            }

            return model;
        }
    }
}
