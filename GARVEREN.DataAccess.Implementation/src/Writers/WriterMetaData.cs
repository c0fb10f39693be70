/*
 * Immutable bundle of the wrapper, the worksheet layout, the unit system and the versions, handed
 * to every write call of a worksheet writer so that these values travel together.
 */
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Implementation.Information;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.Infrastructure;
using System;

namespace GARVEREN.DataAccess.Implementation.Writers
{
	internal sealed class WriterMetaData
	{
		public IExcelWrapper ExcelWrapper { get; }
		public WorksheetInformation WorksheetInformation { get; }
		public ExcelSystemOfUnits UnitSystem { get; }
		public Version TargetVersion { get; }
		public Version SourceVersion { get; }

		public WriterMetaData(IExcelWrapper wrapper, WorksheetInformation worksheetInformation, ExcelSystemOfUnits unitSystem, Version sourceVersion, Version targetVersion)
		{
			this.ExcelWrapper = Guard.IsNotNull(wrapper, nameof(wrapper));
			this.WorksheetInformation = Guard.IsNotNull(worksheetInformation, nameof(worksheetInformation));
			// Guard.IsDefined returns the checked value, so an undefined unit system fails at
			// construction.
			this.UnitSystem = Guard.IsDefined(unitSystem, nameof(unitSystem));
			// The versions are stored without a check here; ExcelDocumentWriter.Write has already
			// guarded them against null.
			this.TargetVersion = targetVersion;
			this.SourceVersion = sourceVersion;
		}
	}
}
