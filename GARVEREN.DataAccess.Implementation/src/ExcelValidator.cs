/*
 * Validates each object of an Excel model for import or for export. Objects that fail are dropped
 * and their errors collected. Both public entry points call one private method, which differs only
 * in which method of the object validator it calls. Errors already in the model are kept ahead of
 * the new ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Validation.Interfaces;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Events;

namespace GARVEREN.DataAccess.Implementation
{
	internal sealed class ExcelValidator : IExcelValidator
	{
		private readonly IExcelObjectValidator objectValidator;
		private readonly IEventService eventService;

		public ExcelValidator(IExcelObjectValidator objectValidator, IEventService eventService)
		{
			this.objectValidator = Guard.IsNotNull(objectValidator, nameof(objectValidator));
			this.eventService = Guard.IsNotNull(eventService, nameof(eventService));
		}

		private ExcelModel Validate(ExcelModel model, Version targetVersion, Version sourceVersion, bool isExport)
		{
			Guard.IsNotNull(model, nameof(model));
			Guard.IsNotNull(targetVersion, nameof(targetVersion));
			Guard.IsNotNull(sourceVersion, nameof(sourceVersion));

			this.eventService.Publish(LogEvent.Trace($"START {nameof(ExcelValidator)}.{nameof(this.Validate)}(ExcelModel)"));

			// Copying into a new list leaves the input model's errors untouched; new failures are
			// appended in object order.
			var validationErrors = new List<ExcelValidationResult>(model.ValidationErrors);
			var newObjects = model.Objects.Select(obj =>
			{
				var result = isExport ? this.objectValidator.ValidateForExport(obj, model.SystemOfUnits, targetVersion, sourceVersion): this.objectValidator.ValidateForImport(obj, model.SystemOfUnits, targetVersion, sourceVersion);
				// A null result means the object passed; any non-null result removes the object
				// from the output.
				if (result is null)
				{
					return obj;
				}

				validationErrors.Add(result);
				return null;
			}).Where(obj => obj is not null).ToList();

			this.eventService.Publish(LogEvent.Trace($"END {nameof(ExcelValidator)}.{nameof(this.Validate)}(ExcelModel)"));
			// The null-forgiving operator holds because the Where above filtered out every null.
			return new ExcelModel(newObjects!, validationErrors, model.SystemOfUnits);
		}

		/// <summary>
		/// With error set to true, any call to this overload fails to compile; otherwise it behaves
		/// like ValidateForImport.
		/// </summary>
		[Obsolete("Use either ValidateForImport or ValidateForExport, obsolete since v1.5.0", true)]
		public ExcelModel Validate(ExcelModel model, Version targetVersion, Version sourceVersion)
		{
			return this.Validate(model, targetVersion, sourceVersion, false);
		}

		public ExcelModel ValidateForExport(ExcelModel model, Version targetVersion, Version sourceVersion)
		{
			return this.Validate(model, targetVersion, sourceVersion, true);
		}

		public ExcelModel ValidateForImport(ExcelModel model, Version targetVersion, Version sourceVersion)
		{
			return this.Validate(model, targetVersion, sourceVersion, false);
		}
	}
}
