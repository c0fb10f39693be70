using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes;
using System;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
	/// <summary>
	/// Represents a structural surface member region.
	/// </summary>
	public sealed class ExcelStructuralSurfaceMemberRegion : ExcelObjectBase
	{
		/// <summary>
		/// Gets or sets the material.
		/// </summary>
		public string Material { get; set; }

		/// <summary>
		/// Gets or sets the thickness.
		/// </summary>
		public UnitsNet.Length? Thickness { get; set; }

		/// <summary>
		/// Gets or sets the alignment.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelMember2DAlignment? Alignment { get; set; }

		/// <summary>
		/// Gets or sets the surface member name the region belongs to.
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
		/// Gets or sets the eccentricity Ez.
		/// </summary>
		public UnitsNet.Length EccentricityEz { get; set; }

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
