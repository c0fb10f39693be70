/*
 * Shared logic for worksheet writers that turns module objects into cells through the Excel
 * wrapper carried in WriterMetaData. Subclasses pick the sheet's orientation through
 * SupportedWorksheetType. On Information sheets each property has its own row, its header sits in
 * column 1 and its value in column index + 1. On other sheets each object has row index + 1 and
 * each property has its own column. WriteObject reads a property value, passes it through a
 * matching type writer, and then either sets one cell or hands an array to WriteArrayValue.
 * WriteArrayValue either spreads the array over several columns or joins it into one
 * semicolon-separated cell. Headers are written by the separate WriteHeaders methods.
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
using GARVEREN.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GARVEREN.DataAccess.Implementation.Writers
{
	internal abstract class ExcelBaseWorksheetWriter
	{
		public abstract ExcelWorksheetType SupportedWorksheetType { get; }
		protected readonly IExcelWorksheetInformationForExportService WorksheetInformationService;
		protected readonly IEventService EventService;
		/// <summary>
		/// Keyed by each writer's ExcelType, so two writers with the same ExcelType make
		/// ToDictionary throw in the constructor. WriteObject and the array writers index this
		/// directly for typeof(Enum) and the open ExcelFlexibleEnum&lt;&gt; type, and the indexer
		/// throws if those entries are absent.
		/// </summary>
		private readonly IDictionary<Type, IExcelTypeWriter> typeWriters;

		protected ExcelBaseWorksheetWriter(
			IExcelWorksheetInformationForExportService worksheetInformationService,
			IEnumerable<IExcelTypeWriter> typeWriters,
			IEventService eventService)
		{
			this.WorksheetInformationService = Guard.IsNotNull(worksheetInformationService, nameof(worksheetInformationService));
			this.EventService = Guard.IsNotNull(eventService, nameof(eventService));
			this.typeWriters = Guard.IsNotNull(typeWriters, nameof(typeWriters)).ToDictionary(writer => writer.ExcelType);
		}

		internal void WriteHeaders(WriterMetaData metaData, ExcelWorksheetType worksheetType)
		{
			// Treats the sheet as one table whose width is the total column count of all
			// properties, including columns that cannot be written. For example, properties with 2
			// and 3 columns give 5.
			this.WriteHeaders(metaData, worksheetType, 1, metaData.WorksheetInformation.Properties.Sum(property => property.Columns.Count));
		}

		internal void WriteHeaders(WriterMetaData metaData, ExcelWorksheetType worksheetType, int tableCount, int columnsPerTableCount)
		{
			Guard.IsNotNull(metaData, nameof(metaData));
			Guard.IsDefined(worksheetType, nameof(worksheetType));
			Guard.IsGreaterThan(tableCount, 0, nameof(tableCount));
			Guard.IsGreaterThan(columnsPerTableCount, 0, nameof(columnsPerTableCount));

			// Only writable columns get headers, ordered by their configured index.
			var columnInformation = metaData.WorksheetInformation.Properties
				.SelectMany(property => property.Columns)
				.Where(column => column.CanBeWritten)
				.OrderBy(column => column.RowOrColumnIndex)
				.ToArray();

			for (var tableIndex = 0; tableIndex < tableCount; tableIndex++)
			{
				foreach (var column in columnInformation)
				{
					// Information sheets list headers down column 1. Other sheets put them in row
					// 1 and shift each further table right by its width plus one blank column. For
					// example, with 5 columns per table, table 1 places column index 2 at 2 + 1 *
					// 6 = 8.
					var rowIndex = worksheetType == ExcelWorksheetType.Information ? column.RowOrColumnIndex : 1;
					var columnIndex = worksheetType == ExcelWorksheetType.Information ? 1 : column.RowOrColumnIndex + (tableIndex * (columnsPerTableCount + 1));

					metaData.ExcelWrapper.SetValue(rowIndex, columnIndex, column.Header);
				}
			}
		}

		internal void WriteObject(int index, IExcelModuleObject obj, IPropertyInformation property, WriterMetaData metaData)
		{
			// The raw value depends on the unit system and on both the source and target versions.
			var valueToWrite = property.Configuration.GetPropertyValue(obj, metaData.UnitSystem, metaData.SourceVersion, metaData.TargetVersion);

			// An exact type match wins first. Otherwise any enum uses the shared Enum writer, and
			// flexible-enum subtypes use the writer registered under the open generic type.
			if (this.typeWriters.ContainsKey(property.Configuration.PropertyType))
			{
				valueToWrite = this.typeWriters[property.Configuration.PropertyType].GetValueToWrite(obj, valueToWrite, metaData.UnitSystem);
			}
			else if (property.Configuration.PropertyType.IsEnum)
			{
				valueToWrite = this.typeWriters[typeof(Enum)].GetValueToWrite(obj, valueToWrite, metaData.UnitSystem);
			}
			else if (typeof(Models.Subtypes.ExcelBaseFlexibleEnum).IsAssignableFrom(property.PropertyType))
			{
				valueToWrite = this.typeWriters[typeof(Models.Subtypes.ExcelFlexibleEnum<>)].GetValueToWrite(obj, valueToWrite, metaData.UnitSystem);
			}

			// Arrays, including arrays produced by a type writer, skip the single-cell path below.
			if (valueToWrite is Array array)
			{
				this.WriteArrayValue(index, array, property, metaData);
				return;
			}

			// A scalar always goes to the property's first column. On Information sheets index + 1
			// is the column, so index 1 lands in column 2, next to the headers in column 1.
			if (this.SupportedWorksheetType == ExcelWorksheetType.Information)
			{
				metaData.ExcelWrapper.SetValue(property.Columns[0].RowOrColumnIndex, index + 1, valueToWrite, property.Configuration.Format);
			}
			else
			{
				metaData.ExcelWrapper.SetValue(index + 1, property.Columns[0].RowOrColumnIndex, valueToWrite, property.Configuration.Format);
			}
		}

		internal void WriteArrayValue(int index, Array arrayValue, IPropertyInformation property, WriterMetaData metaData)
		{
			// A null or empty array writes nothing and leaves any existing cells as they are.
			if (arrayValue == null || arrayValue.Length == 0)
			{
				return;
			}

			if (property.Configuration.IsVariableColumn)
			{
				this.WriteArrayAsVariableColumns(index, arrayValue, property, metaData);
				return;
			}

			this.WriteArrayAsType(index, arrayValue, property, metaData);
		}

		internal virtual void WriteArrayAsVariableColumns(int index, Array arrayValue, IPropertyInformation property, WriterMetaData metaData)
		{
			// Element i goes to property.Columns[i], so an array with more elements than
			// configured columns fails at the indexer.
			for (var valueIndex = 0; valueIndex < arrayValue.Length; valueIndex++)
			{
				var column = property.Columns[valueIndex];
				var valueAtIndex = arrayValue.GetValue(valueIndex);

				if (valueAtIndex?.GetType().GetActualType()?.IsEnum == true)
				{
					valueAtIndex = this.typeWriters[typeof(Enum)].GetValueToWrite(null, valueAtIndex, metaData.UnitSystem);
				}

				if (this.SupportedWorksheetType == ExcelWorksheetType.Information)
				{
					metaData.ExcelWrapper.SetValue(column.RowOrColumnIndex, index + 1, valueAtIndex, property.Configuration.Format);
				}
				else
				{
					metaData.ExcelWrapper.SetValue(index + 1, column.RowOrColumnIndex, valueAtIndex, property.Configuration.Format);
				}
			}
		}

		/// <summary>
		/// Joins all elements into one cell with ';'. Doubles are written in invariant culture, and
		/// null elements become empty entries, so [1.5, null, 2] gives "1.5;;2". Unlike the other
		/// paths, no Format is passed to SetValue.
		/// </summary>
		internal virtual void WriteArrayAsType(int index, Array arrayValue, IPropertyInformation property, WriterMetaData metaData)
		{
			var values = new List<string>();

			foreach (var element in arrayValue)
			{
				if (element?.GetType() == typeof(double))
				{
					values.Add(((double)element).ToInvariantCultureString());
					continue;
				}

				if (element?.GetType().GetActualType()?.IsEnum == true)
				{
					values.Add(this.typeWriters[typeof(Enum)].GetValueToWrite(null, element, metaData.UnitSystem)?.ToString());
					continue;
				}

				values.Add(element?.ToString());
			}

			var combinedValue = string.Join(";", values.ToArray());

			if (this.SupportedWorksheetType == ExcelWorksheetType.Information)
			{
				metaData.ExcelWrapper.SetValue(property.Columns[0].RowOrColumnIndex, index + 1, combinedValue);
			}
			else
			{
				metaData.ExcelWrapper.SetValue(index + 1, property.Columns[0].RowOrColumnIndex, combinedValue);
			}
		}
	}
}
