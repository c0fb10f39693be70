using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using System;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
	/// <summary>
	/// Represents a structural surface member.
	/// </summary>
	public sealed class ExcelStructuralSurfaceMember : ExcelObjectBase, IExcelIHasInternalNodes
	{
		/// <summary>
		/// Gets or sets the material.
		/// </summary>
		public string Material { get; set; }

		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		public ExcelFlexibleEnum<ExcelMember2DType> Type { get; set; }

		/// <summary>
		/// Gets or sets the type of the thickness.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelSurfaceDistributionVarying? ThicknessType
		{
			// Reading never creates a thickness object: with no Thickness set, this returns null
			// instead of a default distribution.
			get => Thickness?.Distribution;
			// Assignment order matters for callers filling rows: set Thickness first, then
			// ThicknessType, or the distribution is lost.
			set
			{
				// Setting the distribution before the thickness must not throw, so a missing
				// Thickness is created on demand. Even a null value creates it, so afterwards
				// Thickness is never null.
				if (Thickness == null)
				{
					// The new thickness holds only the distribution; a later assignment to
					// Thickness replaces it, discarding the distribution written here.
					Thickness = new ExcelMemberThickness();
				}

				// The distribution lives only inside Thickness, so replacing Thickness also
				// changes what ThicknessType returns.
				Thickness.Distribution = value;
			}
		}

		/// <summary>
		/// Gets or sets the thickness.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelMemberThickness Thickness { get; set; }

		/// <summary>
		/// Gets or sets the alignment.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelMember2DAlignment? Alignment { get; set; }

		/// <summary>
		/// Gets or sets the nodes.
		/// </summary>
		public string[] Nodes { get; set; }

		/// <summary>
		/// Gets or sets the internal nodes.
		/// </summary>
		public string[] InternalNodes { get; set; }

		/// <summary>
		/// Gets or sets the edge shapes.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelCurveShape[] EdgeShapes { get; set; }

		/// <summary>
		/// Gets or sets the layer.
		/// </summary>
		public string Layer { get; set; }

		/// <summary>
		/// Gets or sets the LCS base system.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelMember2DLCSType? LCSAdjustmentLCS { get; set; }

		/// <summary>
		/// Gets or sets the x.
		/// </summary>
		/// <value>Could be null.</value>
		public UnitsNet.Length? LCSAdjustmentX { get; set; }

		/// <summary>
		/// Gets or sets the y.
		/// </summary>
		/// <value>Could be null.</value>
		public UnitsNet.Length? LCSAdjustmentY { get; set; }

		/// <summary>
		/// Gets or sets the z.
		/// </summary>
		/// <value>Could be null.</value>
		public UnitsNet.Length? LCSAdjustmentZ { get; set; }

		/// <summary>
		/// Gets or sets the rotation.
		/// </summary>
		public UnitsNet.Angle LCSAdjustmentRotation { get; set; }

		/// <summary>
		/// Gets or sets the analysis eccentricity z.
		/// </summary>
		public UnitsNet.Length AnalysisEccentricityZ { get; set; }

		/// <summary>
		/// Gets or sets the structural eccentricity z.
		/// </summary>
		public UnitsNet.Length StructuralEccentricityZ { get; set; }

		/// <summary>
		/// Gets or sets the member shape.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelMember2DShape? Shape { get; set; }

		/// <summary>
		/// Gets or sets the behaviour.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelMember2DBehaviour? Behaviour { get; set; }

		/// <summary>
		/// Gets or sets the color.
		/// </summary>
		public string Color { get; set; }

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
