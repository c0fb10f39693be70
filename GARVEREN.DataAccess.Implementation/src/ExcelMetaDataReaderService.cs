using System;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Extensions;

namespace GARVEREN.DataAccess.Implementation
{
	/// <summary>
	/// Reads the unit system and format version directly from the model information sheet, before
	/// the full model is read.
	/// </summary>
	internal sealed class ExcelMetaDataReaderService : IExcelMetaDataReaderService
	{
		private readonly IExcelStringToEnumMapper enumMapper;
		private readonly Type typeContainingUnitInformation = typeof(ExcelModelInformation);
		private readonly string propertyNameContainingUnitInformation = nameof(ExcelModelInformation.SystemOfUnits);
		private readonly string propertyNameContainingVersionInformation = nameof(ExcelModelInformation.Version);

		public ExcelMetaDataReaderService(IExcelStringToEnumMapper enumMapper)
		{
			this.enumMapper = Guard.IsNotNull(enumMapper, nameof(enumMapper));
		}

		public ExcelSystemOfUnits ReadSystemOfUnits(IExcelWrapper wrapper, IExcelObjectConfigurator objectConfigurator)
		{
			Guard.IsNotNull(wrapper, nameof(wrapper));
			Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));

			var objectConfiguration = objectConfigurator.GetConfiguration(this.typeContainingUnitInformation);

			// A missing model information sheet leads to the defaults below instead of an error.
			if (wrapper.SetCurrentWorksheet(objectConfiguration.Worksheet))
			{
				// get properties, in order to be able to know the row index of the unit information
				var property = objectConfiguration.Properties.First(property => property.PropertyName == this.propertyNameContainingUnitInformation);

				// check if the property order and property header exists at excel model sheet for model information
				var rowIndex = this.DetermineRowIndex(property, wrapper);

				// Row index -1 means no header matched; the value itself is read from column 2 of
				// the matching row.
				if (rowIndex > -1)
				{
					// get the unit of the property of the model information
					var excelValueOfEnum = wrapper.GetStringValue(rowIndex, 2);

					// convert property unit excel enum to actual enum
					return this.enumMapper.StringToEnum<ExcelSystemOfUnits?>(excelValueOfEnum).GetValueOrDefault();
				}
			}

			return default(ExcelSystemOfUnits);
		}

		public Version ReadCompatibilityVersion(IExcelWrapper wrapper, IExcelObjectConfigurator objectConfigurator)
		{
			Guard.IsNotNull(wrapper, nameof(wrapper));
			Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));

			var objectConfiguration = objectConfigurator.GetConfiguration(this.typeContainingUnitInformation);

			if (wrapper.SetCurrentWorksheet(objectConfiguration.Worksheet))
			{
				// get properties, in order to be able to know the row index of the version information
				var property =
					objectConfiguration.Properties.First(property =>
						property.PropertyName == this.propertyNameContainingVersionInformation);

				// check if the property order and property header exists at excel model sheet for model information
				var rowIndex = this.DetermineRowIndex(property, wrapper);

				if (rowIndex > -1)
				{
					// get the version of the model information
					var excelValueOfEnum = wrapper.GetStringValue(rowIndex, 2);

					// Unparsable or missing versions fall back to the last supported version, the
					// same value used when the sheet or row is absent.
					return excelValueOfEnum.ParseAsVersion() ?? ExcelConstants.SupportedGarverenVersions.Last();
				}
			}

			return ExcelConstants.SupportedGarverenVersions.Last();
		}

		/// <summary>
		/// Tries the configured row first; if column 1 there does not hold the header, every row
		/// from 1 to the sheet's end row is searched, ignoring case. The first match wins.
		/// </summary>
		private int DetermineRowIndex(IExcelObjectPropertyConfiguration propertyConfiguration, IExcelWrapper wrapper)
		{
			// check that the row index is correct, otherwise hunt for correct row index
			var headerPosA1 = wrapper.GetStringValue(propertyConfiguration.Order, 1);
			if (string.Equals(headerPosA1, propertyConfiguration.GetHeader(), StringComparison.InvariantCultureIgnoreCase))
			{
				return propertyConfiguration.Order;
			}

			// we have not found it, let's go manual
			var dimension = wrapper.GetDimensionOfCurrentWorksheet();
			for (var row = 1; row <= dimension.EndRow; row++)
			{
				var headerValue = wrapper.GetStringValue(row, 1);
				if (string.Equals(headerValue, propertyConfiguration.GetHeader(), StringComparison.InvariantCultureIgnoreCase))
				{
					return row;
				}
			}

			return -1;
		}
	}
}
