/*
 * Merges two Excel models by joining their objects and their validation errors, with the first
 * model's entries first. Duplicates are kept, and only the first model's system of units is used.
 */
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation
{
	internal sealed class ExcelModelService : IExcelModelService
	{
		public ExcelModel Merge(ExcelModel model1, ExcelModel model2)
		{
			Guard.IsNotNull(model1, nameof(model1));
			Guard.IsNotNull(model2, nameof(model2));

			return new ExcelModel
			(
				model1.Objects.Concat(model2.Objects).ToArray(),
				model1.ValidationErrors.Concat(model2.ValidationErrors).ToArray(),
				model1.SystemOfUnits
			);
		}
	}
}
