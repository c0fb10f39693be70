using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using System;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
	/// <summary>
	/// Represents a structural point support.
	/// </summary>
	public sealed class ExcelStructuralPointSupport : ExcelObjectBase, IExcelHasTranslationConstraints<ForcePerLength?>, IExcelHasRotationConstraints<RotationalStiffness?>, IExcelHasCoordinateDefinition
	{
		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelBoundaryNodeCondition? Type { get; set; }

		/// <summary>
		/// Gets or sets the boundary condition.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelStructuralPointSupportType? BoundaryCondition { get; set; }

		/// <summary>
		/// Gets or sets the node name.
		/// </summary>
		public string Node { get; set; }

		/// <summary>
		/// Gets or sets the member name.
		/// </summary>
		public string Member { get; set; }

		/// <summary>
		/// Gets or sets the coordinate system.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelCoordinateSystem? CoordinateSystem { get; set; }

		/// <summary>
		/// Gets or sets the origin.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelOrigin? Origin { get; set; }

		/// <summary>
		/// Gets or sets the coordinate definition.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelCoordinateDefinition? CoordinateDefinition { get; set; }

		/// <summary>
		/// Gets or sets the position x.
		/// </summary>
		/// <value>Could be null.</value>
		public object PositionX { get; set; }

		/// <summary>
		/// Gets or sets the type translation x.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelConstraintType? TranslationXType { get; set; }

		/// <summary>
		/// Gets or sets the stiffness translation x.
		/// </summary>
		/// <value>Could be null.</value>
		public ForcePerLength? TranslationXStiffness { get; set; }

		/// <summary>
		/// Gets or sets the type translation y.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelConstraintType? TranslationYType { get; set; }

		/// <summary>
		/// Gets or sets the stiffness translation y.
		/// </summary>
		/// <value>Could be null.</value>
		public ForcePerLength? TranslationYStiffness { get; set; }

		/// <summary>
		/// Gets or sets the type translation z.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelConstraintType? TranslationZType { get; set; }

		/// <summary>
		/// Gets or sets the stiffness translation z.
		/// </summary>
		/// <value>Could be null.</value>
		public ForcePerLength? TranslationZStiffness { get; set; }

		/// <summary>
		/// Gets or sets the type rotation x.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelConstraintType? RotationXType { get; set; }

		/// <summary>
		/// Gets or sets the stiffness of rotation x.
		/// </summary>
		/// <value>Could be null.</value>
		public RotationalStiffness? RotationXStiffness { get; set; }

		/// <summary>
		/// Gets or sets the type rotation y.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelConstraintType? RotationYType { get; set; }

		/// <summary>
		/// Gets or sets the stiffness of rotation y.
		/// </summary>
		/// <value>Could be null.</value>
		public RotationalStiffness? RotationYStiffness { get; set; }

		/// <summary>
		/// Gets or sets the type rotation z.
		/// </summary>
		/// <value>Could be null.</value>
		public ExcelConstraintType? RotationZType { get; set; }

		/// <summary>
		/// Gets or sets the stiffness of rotation z.
		/// </summary>
		/// <value>Could be null.</value>
		public RotationalStiffness? RotationZStiffness { get; set; }
	}
}
