using GARVEREN.DataAccess.Models.Subtypes;
using System;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
	/// <summary>
	/// Represents a structural surface member opening.
	/// </summary>
	public sealed class ExcelStructuralSurfaceMemberOpening : ExcelObjectBase
	{
		/// <summary>
		/// Gets or sets the surface member name the opening belongs to.
		/// </summary>
		public string Member2D { get; set; }

		/// <summary>
		/// Gets or sets the nodes.
		/// </summary>
		public string[] Nodes { get; set; }

		/// <summary>
		/// Gets or sets the edge shapes.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelCurveShape[] EdgeShapes { get; set; }

		/// <summary>
		/// Gets or sets the area.
		/// </summary>
		public UnitsNet.Area Area { get; set; }

		/// <summary>
		/// Gets or sets the parent identifier.
		/// </summary>
		/// <value>Could be null.</value>
		public Guid? ParentId { get; set; }
	}
}
