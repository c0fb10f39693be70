using GARVEREN.DataAccess.Contracts;
using GARVEREN.Infrastructure.Configuration;
using System.Collections.Generic;

namespace GARVEREN.DataAccess.Implementation.Configurations
{
	/// <summary>
	/// Provides the configurations for all objects as it pertains to exporting and importing all objects to and from Excel.
	/// </summary>
	/// <seealso cref="ObjectConfigurator{IExcelObjectConfiguration}" />
	/// <seealso cref="IExcelObjectConfigurator" />
	internal sealed class ExcelObjectConfigurator : ObjectConfigurator<IExcelObjectConfiguration>, IExcelObjectConfigurator
	{
		/// <summary>
		/// Holds every object configuration for Excel export and import and hands the list to the
		/// base configurator unchanged.
		/// </summary>
		public ExcelObjectConfigurator(IReadOnlyList<IExcelObjectConfiguration> configurations) : base(configurations) { }
	}
}
