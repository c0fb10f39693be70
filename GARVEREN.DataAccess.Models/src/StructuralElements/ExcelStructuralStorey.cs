using GARVEREN.DataAccess.Models.Subtypes;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
	/// <summary>
	/// Represents a structural storey.
	/// </summary>
	public sealed class ExcelStructuralStorey : ExcelObjectBase
	{
		/// <summary>
		/// Gets or sets the height level.
		/// </summary>
		/// <value>Could be null.</value>
		public Length? HeightLevel { get; set; }
	}
}
