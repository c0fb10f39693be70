/*
 * Exports an ExcelModel to a writable stream. The shorter overloads fill in defaults and all end
 * in the five-argument Export: the target is the last supported version, the source is the version
 * on the model's ExcelModelInformation (or the last supported version), and validity is
 * AllowValid. The five-argument Export sorts the objects by dependency and expands them through
 * per-type manipulators. It then adds project and model information objects where they are
 * missing, applies whole-model manipulations for the target version, validates, and writes the
 * document unless the returned validation results hold an error.
 */
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Implementation.Manipulation;
using GARVEREN.DataAccess.Implementation.Services.Sorting;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Events;
using GARVEREN.Infrastructure.Exceptions;
using GARVEREN.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GARVEREN.DataAccess.Implementation
{
    internal sealed class ExcelExportService : IExcelExportService
    {
        /// <summary>
        /// All six collaborators come in through the constructor and are checked there. The class
        /// keeps no other fields, so nothing carries over from one export to the next.
        /// </summary>
        private readonly IExcelDocumentWriter documentWriter;
        private readonly IExcelObjectManipulatorFactory manipulatorFactory;
        private readonly IEventService eventService;
        private readonly IExcelValidator validator;
        private readonly IExcelModelManipulator modelManipulator;
        private readonly IExcelSortService sortService;

        public ExcelExportService(IExcelDocumentWriter documentWriter, IExcelObjectManipulatorFactory manipulatorFactory, IEventService eventService,
            IExcelValidator validator, IExcelModelManipulator modelManipulator, IExcelSortService sortService)
        {
            // Guard.IsNotNull hands back its argument, so each line checks for null and assigns in
            // a single step.
            this.documentWriter = Guard.IsNotNull(documentWriter, nameof(documentWriter));
            this.manipulatorFactory = Guard.IsNotNull(manipulatorFactory, nameof(manipulatorFactory));
            this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
            this.validator = Guard.IsNotNull(validator, nameof(validator));
            this.modelManipulator = Guard.IsNotNull(modelManipulator, nameof(modelManipulator));
            this.sortService = Guard.IsNotNull(sortService, nameof(sortService));
        }

        public ExcelExportResult Export(Stream stream, ExcelModel model)
        {
            eventService.Publish(LogEvent.Trace("START ExcelExportService.Export(Stream, ExcelModel)"));
            // The last entry of SupportedGarverenVersions is used as the latest version.
            ExcelExportResult result = Export(stream, model, ExcelConstants.SupportedGarverenVersions.Last());
            eventService.Publish(LogEvent.Trace("END ExcelExportService.Export(Stream, ExcelModel)"));

            return result;
        }

        public ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion)
        {
            eventService.Publish(LogEvent.Trace($"START ExcelExportService.Export(Stream, ExcelModel, {targetVersion})"));
            // The source version starts as the latest supported version and is replaced only when
            // the model carries its own ExcelModelInformation.
            Version sourceVersion = ExcelConstants.SupportedGarverenVersions.Last();
            // SingleOrDefault throws if the model has more than one ExcelModelInformation. A null
            // model gives null here, and GuardExport rejects it inside the next call.
            ExcelModelInformation modelInformation = model?.Objects.OfType<ExcelModelInformation>().SingleOrDefault();

            if (modelInformation != null)
            {
                sourceVersion = modelInformation.Version;
            }

            ExcelExportResult result = Export(stream, model, targetVersion, sourceVersion);
            eventService.Publish(LogEvent.Trace("END ExcelExportService.Export(Stream, ExcelModel, Version)"));

            return result;
        }

        public ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion)
        {
            eventService.Publish(LogEvent.Trace($"START ExcelExportService.Export(Stream, ExcelModel, {targetVersion}, {sourceVersion})"));
            // AllowValid is the default, so any validation error stops the document from being
            // written.
            ExcelExportResult result = Export(stream, model, targetVersion, sourceVersion, Models.Enums.ExcelModelValidity.AllowValid);
            eventService.Publish(LogEvent.Trace($"END ExcelExportService.Export(Stream, ExcelModel, {targetVersion}, {sourceVersion})"));

            return result;
        }

        public ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion, ExcelModelValidity validity)
        {
            // The guard runs before the START trace, so a rejected call publishes no START event.
            GuardExport(stream, model, targetVersion, sourceVersion);
            eventService.Publish(LogEvent.Trace($"START ExcelExportService.Export(Stream, ExcelModel, {targetVersion}, {sourceVersion}, {validity})"));

            // An empty model returns at once: nothing is sorted, manipulated, validated or
            // written.
            if (!model.Objects.Any())
            {
                eventService.Publish(LogEvent.Info("Model contained no objects to export."));

                return new ExcelExportResult(model, false);
            }

            // Types are taken in the order they first appear in the sorted array, and manipulation
            // then runs type by type. The output is therefore grouped by type. For example, sorted
            // [A1, B1, A2] gives types [A, B] and the output [A1', A2', B1'].
            IExcelModuleObject[] orderedModelObjects = sortService.SortByDependencies(model.Objects.ToArray()).ToArray();
            Type[] distinctTypes = orderedModelObjects.Select(obj => obj.GetType()).Distinct().ToArray();
            // ToList gives a mutable list, which the two Ensure methods below need so they can add
            // default objects.
            IList<IExcelModuleObject> excelObjects = ManipulateObjects(distinctTypes, orderedModelObjects).ToList();
            EnsureProjectInformation(excelObjects);
            EnsureModelInformation(excelObjects, targetVersion, model.SystemOfUnits);
            // The manipulator returns the list to use from here on, so the variable is reassigned
            // rather than changed in place.
            excelObjects = modelManipulator.PerformModelManipulations(excelObjects, targetVersion);
            // Validate returns the error list only when errors exist and validity is not
            // AllowInvalid. In every other case it returns an empty list, and the write below goes
            // ahead.
            IReadOnlyList<ExcelValidationResult> validationResults = Validate(excelObjects, model.SystemOfUnits, validity, targetVersion, sourceVersion);

            if (validationResults.Any(result => result.Severity == ExcelValidationMessageSeverity.Error))
            {
                eventService.Publish(LogEvent.Info("Export aborted due to invalid model."));
            }
            else
            {
                // The writer receives the manipulated and completed objects, not model.Objects.
                documentWriter.Write(stream, excelObjects, model.SystemOfUnits, sourceVersion, targetVersion);
            }

            eventService.Publish(LogEvent.Trace($"END ExcelExportService.Export(Stream, ExcelModel, {targetVersion}, {sourceVersion}, {validity})"));

            // The result wraps the caller's original model together with the validation results,
            // not the objects that were written.
            return new ExcelExportResult(model, validationResults);
        }

        private void GuardExport(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion)
        {
            // The stream must be writable before anything else is checked.
            Guard.IsWritable(stream, nameof(stream));
            Guard.IsNotNull(model, nameof(model));
            Guard.IsNotNull(sourceVersion, nameof(sourceVersion));
            Guard.IsNotNull(targetVersion, nameof(targetVersion));

            // Contains relies on Version equality, which compares every component. For example,
            // 1.0 and 1.0.0 are not equal, so a version must match a supported entry exactly.
            if (!ExcelConstants.SupportedGarverenVersions.Contains(sourceVersion))
            {
                // The ArgumentException is wrapped so that callers see one exception type for
                // unsupported versions.
                throw new StructuralAnalysisFormatException(new ArgumentException($"Source version '{sourceVersion}' is not supported by this module for export.", nameof(sourceVersion)));
            }

            if (!ExcelConstants.SupportedGarverenVersions.Contains(targetVersion))
            {
                throw new StructuralAnalysisFormatException(new ArgumentException($"Target version '{targetVersion}' is not supported by this module for export.", nameof(targetVersion)));
            }
        }

        private IReadOnlyList<IExcelModuleObject> ManipulateObjects(Type[] objectTypes, IExcelModuleObject[] objects)
        {
            var manipulatedObjects = new List<IExcelModuleObject>();

            foreach (Type objectType in objectTypes)
            {
                manipulatedObjects.AddRange(ManipulateObjectsOfType(objectType, objects));
            }

            return manipulatedObjects;
        }

        private IReadOnlyList<IExcelModuleObject> ManipulateObjectsOfType(Type type, IExcelModuleObject[] objects)
        {
            IExcelObjectManipulator manipulator = manipulatorFactory.GetManipulator(type);
            // The objects of this type are picked out of the whole sorted array, so they keep
            // their dependency order.
            IExcelModuleObject[] objectsOfType = objects.OfType(type).ToArray();

            // Types without a manipulator pass through unchanged.
            if (manipulator == null)
            {
                return objectsOfType;
            }

            // Only types that have a manipulator get this debug message.
            eventService.Publish(LogEvent.Debug($"Manipulating {objectsOfType.Length} {type.Name} objects"));

            return ManipulateObjectsOfType(manipulator, objectsOfType);
        }

        private IReadOnlyList<IExcelModuleObject> ManipulateObjectsOfType(IExcelObjectManipulator manipulator, IExcelModuleObject[] objectsOfType)
        {
            var manipulatedObjects = new List<IExcelModuleObject>();

            foreach (IExcelObject objectOfType in objectsOfType)
            {
                // Explode can yield any number of objects for one input. Results are concatenated
                // in input order.
                manipulatedObjects.AddRange(manipulator.Explode(objectOfType));
            }

            return manipulatedObjects;
        }

        private void EnsureProjectInformation(IList<IExcelModuleObject> excelObjects)
        {
            eventService.Publish(LogEvent.Trace($"Ensuring existence of {nameof(ExcelProjectInformation)} object"));

            // An existing ExcelProjectInformation is left as it is. The default is only appended,
            // at the end of the list.
            if (!excelObjects.Any(obj => obj is ExcelProjectInformation))
            {
                eventService.Publish(LogEvent.Info($"No project information was present in the model, adding a default instance."));
                // The default gets a fresh Guid, so two exports of the same model produce
                // different project ids.
                excelObjects.Add(new ExcelProjectInformation
                {
                    Id = Guid.NewGuid(),
                    Name = "Structural analysis project"
                });
            }
        }

        private void EnsureModelInformation(IList<IExcelModuleObject> excelObjects, Version garverenVersion, ExcelSystemOfUnits unitSystem)
        {
            eventService.Publish(LogEvent.Trace($"Ensuring existence of {nameof(ExcelModelInformation)} object"));

            // When no model information exists, the default is created already stamped with the
            // target version and the model's unit system, so no version update is needed.
            if (!excelObjects.Any(obj => obj is ExcelModelInformation))
            {
                eventService.Publish(LogEvent.Info($"No model information was present in the model, adding a default instance."));
                excelObjects.Add(new ExcelModelInformation
                {
                    Id = Guid.NewGuid(),
                    Name = "Structural analysis model",
                    SourceApplication = "Unknown",
                    GlobalCoordinateSystem = ExcelGlobalCoordinateSystem.ZVertical,
                    SystemOfUnits = unitSystem,
                    Version = garverenVersion,
                    NationalCode = ExcelNationalCode.EC_Standard_EN
                });

                return;
            }

            // Single throws if manipulation produced more than one ExcelModelInformation.
            var modelInformation = excelObjects.Single(obj => obj is ExcelModelInformation) as ExcelModelInformation;

            eventService.Publish(LogEvent.Debug($"Updating version on model information from '{modelInformation.Version}' to '{garverenVersion}' "));
            // The version is overwritten with the target version, so the written document declares
            // the version it was converted to, not the source version.
            modelInformation.Version = garverenVersion;
        }

        private IReadOnlyList<ExcelValidationResult> Validate(IList<IExcelModuleObject> objectsToExport, ExcelSystemOfUnits unitSystem, ExcelModelValidity validity, Version targetVersion, Version sourceVersion)
        {
            // The objects to export are wrapped in a new model with an empty validation list. The
            // validator's returned model supplies the results.
            var model = new ExcelModel(objectsToExport.ToList(), new List<ExcelValidationResult>(), unitSystem);
            model = validator.ValidateForExport(model, targetVersion, sourceVersion);

            if (model.ValidationErrors.Any(validationResult => validationResult.Severity == ExcelValidationMessageSeverity.Error))
            {
                // Only Error severity matters here. Warnings alone fall through to the empty list
                // below.
                if (validity != ExcelModelValidity.AllowInvalid)
                {
                    eventService.Publish(LogEvent.Trace("Validation of model failed and validity is not set to AllowInvalid."));
                    eventService.Publish(LogEvent.Error(ExcelValidationResult.Format(model.ValidationErrors)));

                    return model.ValidationErrors;
                }

                // With AllowInvalid, errors are logged as a warning and then discarded, so the
                // export still writes the document.
                eventService.Publish(LogEvent.Warn("Validation of model failed, but validity is set to AllowInvalid"));
            }

            // Callers see an empty list both for a clean model and for an invalid model allowed
            // through with AllowInvalid.
            return new List<ExcelValidationResult>();
        }
    }
}
