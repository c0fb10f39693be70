/*
 * Writes an Information sheet, where a single object's properties run down the rows, with headers
 * in column 1 and values in column 2. Write requires exactly one object, builds the export layout
 * for it and bundles everything into WriterMetaData. WriteSheet adds headers only when the current
 * sheet is empty, writes each property at index 1, and auto-fits the columns. Variable-column
 * arrays are rejected on this sheet type.
 */
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Implementation.Information;
using GARVEREN.DataAccess.Implementation.Writers.TypeWriters;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Events;
using GARVEREN.Infrastructure.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GARVEREN.DataAccess.Implementation.Writers
{
	internal sealed class ExcelInformationWorksheetWriter : ExcelBaseWorksheetWriter, IExcelWorksheetWriter
	{
		public override ExcelWorksheetType SupportedWorksheetType => ExcelWorksheetType.Information;

		public ExcelInformationWorksheetWriter(IExcelWorksheetInformationForExportService worksheetInformationService, IEnumerable<IExcelTypeWriter> typewriters, IEventService eventService)
			: base(worksheetInformationService, typewriters, eventService)
		{
		}

		public void Write(IExcelWrapper wrapper, Type excelObjectType, IEnumerable<IExcelModuleObject> objects, ExcelSystemOfUnits units, Version sourceVersion, Version targetVersion)
		{
			Guard.IsNotNull(wrapper, nameof(wrapper));
			Guard.IsNotNull(excelObjectType, nameof(excelObjectType));
			Guard.IsNotNull(objects, nameof(objects));
			// ExcelDocumentWriter passes every object of the configured type, so more than one
			// instance of an information type is rejected here.
			Guard.HasExactlyNElements(objects, 1, nameof(objects));

			var worksheetInformation = this.WorksheetInformationService.GetWorksheetInformationForExport(excelObjectType, objects, units, targetVersion);
			var metaData = new WriterMetaData(wrapper, worksheetInformation, units, sourceVersion, targetVersion);

			this.WriteSheet(metaData, objects);
		}

		private void WriteSheet(WriterMetaData metaData, IEnumerable<IExcelModuleObject> objects)
		{
			var dimension = metaData.ExcelWrapper.GetDimensionOfCurrentWorksheet();
			// A null dimension or zero rows means the sheet is empty. Otherwise the headers are
			// taken as already present and are not written again.
			if (dimension == null || dimension.Rows == 0)
			{
				this.WriteHeaders(metaData, ExcelWorksheetType.Information);
			}

			var obj = objects.Single();

			foreach (var property in metaData.WorksheetInformation.Properties)
			{
				// Index 1 becomes column 2 in the base writer's Information layout.
				this.WriteObject(1, obj, property, metaData);
			}

			metaData.ExcelWrapper.AutoFitColumns();
		}

		/// <summary>
		/// Overridden so that a variable-column property reaching WriteArrayValue throws instead of
		/// spreading the array over columns.
		/// </summary>
		internal override void WriteArrayAsVariableColumns(int rowIndex, Array arrayValue, IPropertyInformation property, WriterMetaData metaData)
		{
			throw new StructuralAnalysisFormatException("Variable columns are not supported for information sheets.");
		}
	}
}
