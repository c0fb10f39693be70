/*
 * Defines a line connection between a Member and a MemberRib, both given by name, with a boundary
 * Type, per-axis constraint types and per-length stiffnesses. Besides the coordinate definition
 * and origin, it also carries a CoordinateSystem.
 */
using System;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
    /// <summary>
    /// Implements only the stiffness forms of the constraint interfaces, with Pressure for
    /// translation and RotationalStiffnessPerLength for rotation, so this type has no resistance
    /// values.
    /// </summary>
    public sealed class ExcelStructuralCurveConnection : ExcelObjectBase, IExcelHasTranslationConstraints<Pressure?>,
        IExcelHasRotationConstraints<RotationalStiffnessPerLength?>, IExcelHasCoordinateDefinition
    {
        public string Member { get; set; }
        public string MemberRib { get; set; }

        public ExcelBoundaryNodeCondition? Type { get; set; }

        public ExcelConstraintType? TranslationXType { get; set; }
        public ExcelConstraintType? TranslationYType { get; set; }
        public ExcelConstraintType? TranslationZType { get; set; }

        public ExcelConstraintType? RotationXType { get; set; }
        public ExcelConstraintType? RotationYType { get; set; }
        public ExcelConstraintType? RotationZType { get; set; }

        // Stiffness
        public Pressure? TranslationXStiffness { get; set; }

        public Pressure? TranslationYStiffness { get; set; }

        public Pressure? TranslationZStiffness { get; set; }

        public RotationalStiffnessPerLength? RotationXStiffness { get; set; }

        public RotationalStiffnessPerLength? RotationYStiffness { get; set; }

        public RotationalStiffnessPerLength? RotationZStiffness { get; set; }

        // Coordinates
        public ExcelCoordinateSystem? CoordinateSystem { get; set; }
        public ExcelCoordinateDefinition? CoordinateDefinition { get; set; }
        public ExcelOrigin? Origin { get; set; }

        // Arbitrary
        public object StartPoint { get; set; }
        /// <summary>
        /// Start and end points are untyped objects, so any value can be stored and readers must
        /// convert them.
        /// </summary>
        public object EndPoint { get; set; }

        public Guid? ParentId { get; set; }
    }
}
