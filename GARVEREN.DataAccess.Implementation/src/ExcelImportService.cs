using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Implementation.Manipulation;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Validation.Custom;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Events;
using GARVEREN.Infrastructure.Extensions;

namespace GARVEREN.DataAccess.Implementation
{
	/// <summary>
	/// Reads a workbook, validates it, then merges related objects and records the file's original
	/// format version on the returned model.
	/// </summary>
	internal sealed class ExcelImportService : IExcelImportService
	{
		private readonly IExcelDocumentReader documentReader;
		private readonly IEventService eventService;
		private readonly IExcelModelValidator modelValidator;
		private readonly IExcelObjectConfigurator objectConfigurator;
		private readonly IExcelObjectManipulatorFactory objectManipulatorFactory;

		public ExcelImportService(
			IExcelDocumentReader documentReader,
			IEventService eventService,
			IExcelModelValidator excelModelReferenceValidator,
			IExcelObjectConfigurator objectConfigurator,
			IExcelObjectManipulatorFactory objectManipulator)
		{
			this.documentReader = Guard.IsNotNull(documentReader, nameof(documentReader));
			this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
			this.modelValidator = Guard.IsNotNull(excelModelReferenceValidator, nameof(excelModelReferenceValidator));
			this.objectConfigurator = Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
			this.objectManipulatorFactory = Guard.IsNotNull(objectManipulator, nameof(objectManipulator));
		}

		public ExcelModel Import(Stream stream)
		{
			this.eventService.Publish(LogEvent.Trace($"START {nameof(ExcelImportService)}.{nameof(this.Import)}(Stream)"));
			// Without an explicit target, the last entry of the supported versions is used as the
			// target.
			var result = this.Import(stream, ExcelConstants.SupportedGarverenVersions.Last());
			this.eventService.Publish(LogEvent.Trace($"END {nameof(ExcelImportService)}.{nameof(this.Import)}(Stream)"));
			return result;
		}

		public ExcelModel Import(Stream stream, Version targetVersion)
		{
			Guard.IsReadable(stream, nameof(stream));
			Guard.IsNotNull(targetVersion, nameof(targetVersion));
			
			this.eventService.Publish(LogEvent.Trace($"START {nameof(ExcelImportService)}.{nameof(this.Import)}(Stream, {targetVersion})"));

			// read excel file
			var model = this.documentReader.Read(stream, targetVersion);

			// validate input file
			model = this.modelValidator.Validate(model);

			// process model: do object manipulations and update version information from source file
			model = this.ProcessExcelModel(model, targetVersion);

			this.eventService.Publish(LogEvent.Trace($"END {nameof(ExcelImportService)}.{nameof(this.Import)}(Stream, {targetVersion})"));

			return model;
		}

		/// <summary>
		/// Processes the Excel model after reading by manipulating all objects that are found in workbook (implode) 
		/// and updates the version information.
		/// </summary>
		/// <param name="model">Excel model with all read objects from file.</param>
		/// <param name="targetVersion">Target version for this excel instance.</param>
		/// <returns>Processed excel model instance.</returns>
		private ExcelModel ProcessExcelModel(ExcelModel model, Version targetVersion)
		{
			// manipulate all excel objects
			var manipulatedObjects = this.ManipulateExcelObjects(model.Objects.ToList());

			// update version information
			var modelInformation = manipulatedObjects.OfType<ExcelModelInformation>().SingleOrDefault();
			// The model information object is found among the manipulated objects, so the version
			// written is the one on the object that ends up in the model.
			var originalVersion = this.UpdateGarverenVersion(modelInformation, targetVersion);

			// return model with all manipulated objects and updated version
			return new ExcelModel(manipulatedObjects, model.ValidationErrors, model.SystemOfUnits)
			{
				OriginalVersion = originalVersion
			};
		}

		/// <summary>
		/// Returns the version the file carried; when there is no model information object, the
		/// target version is reported as the original. A differing version is overwritten with the
		/// target version in place.
		/// </summary>
		private Version UpdateGarverenVersion(ExcelModelInformation? modelInfo, Version targetVersion)
		{
			var originalVersion = modelInfo?.Version ?? targetVersion;
			if (modelInfo is not null && modelInfo.Version != targetVersion)
			{
				modelInfo.Version = targetVersion;
			}

			return originalVersion;
		}

		/// <summary>
		/// Processes all Excel objects by checking if a manipulator is registred for the type.
		/// If a manipulator exists, the corresponding receipt and save data is imploded into one object.
		/// It is expected that subclasses overwrite the <see cref="ExcelObject{TOwner}"/> and have both
		/// properties (Receipt and Save) in the same class.
		/// </summary>
		private IReadOnlyList<IExcelModuleObject> ManipulateExcelObjects(IList<IExcelModuleObject> allObjects)
		{
			// Output is grouped by runtime type in order of each type's first appearance, so the
			// original object order is only kept within a type.
			var manipulatedObjects = new List<IExcelModuleObject>();

			// determine all types excel module objects
			var objectTypes = allObjects.Select(obj => obj.GetType()).Distinct().ToArray();
			foreach (var type in objectTypes)
			{
				var objectsOfType = allObjects.OfType<IExcelModuleObject>(type).ToArray();
				// The full list is passed so a manipulator can pull related rows of other types
				// into the object it builds.
				manipulatedObjects.AddRange(this.ManipulateObjectsOfType(type, objectsOfType, allObjects));
			}

			return manipulatedObjects;
		}

		private IReadOnlyList<IExcelModuleObject> ManipulateObjectsOfType(Type type, IExcelModuleObject[] objectsOfType, IList<IExcelModuleObject> allObjects)
		{
			var manipulator = this.objectManipulatorFactory.GetManipulator(type);
			if (manipulator is null)
			{
				// Types with no registered manipulator pass through unchanged.
				return objectsOfType;
			}

			this.eventService.Publish(LogEvent.Debug($"Manipulating {objectsOfType.Length} {type.Name} objects"));
			return this.ManipulateObjectsOfType(manipulator, objectsOfType, allObjects);
		}

		private IReadOnlyList<IExcelModuleObject> ManipulateObjectsOfType(IExcelObjectManipulator manipulator, IExcelModuleObject[] objectsToManipulate, IList<IExcelModuleObject> allObjects)
		{
			var result = new List<IExcelModuleObject>();
			foreach (var obj in objectsToManipulate)
			{
				// Every object yields exactly one result, so the count per type never changes
				// here.
				result.Add(manipulator.Implode( obj, allObjects));
			}

			return result;
		}
	}
}
