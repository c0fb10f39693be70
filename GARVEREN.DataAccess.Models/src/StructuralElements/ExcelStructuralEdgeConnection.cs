/*
 * Describes a support along a 2D member edge that can be located several ways: by Member2D with an
 * Edge index, or by a region, opening or internal edge name. It carries both a boundary Type and a
 * BoundaryCondition, per-axis constraint types with per-length stiffnesses, and the coordinate
 * system, definition and origin of the edge frame.
 */
using System;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
    /// <summary>
    /// Implements only the stiffness interface forms, so there are no resistance properties.
    /// Stiffness is per length: Pressure for translation and RotationalStiffnessPerLength for
    /// rotation.
    /// </summary>
    public sealed class ExcelStructuralEdgeConnection : ExcelObjectBase, IHasExcelEdgeIndex, IExcelHasTranslationConstraints<Pressure?>,
        IExcelHasRotationConstraints<RotationalStiffnessPerLength?>, IExcelHasCoordinateDefinition
    {
        public ExcelBoundaryNodeCondition? Type { get; set; }
        public ExcelStructuralEdgeConnectionType? BoundaryCondition { get; set; }
        public string Member2D { get; set; }
        public string Member2DRegion { get; set; }
        public string Member2DOpening { get; set; }
        /// <summary>
        /// Each reference is a separate settable string, and the class itself fills in none of
        /// them.
        /// </summary>
        public string InternalEdge { get; set; }

        public int? Edge { get; set; }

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
        /// Endpoints are untyped objects that accept any value.
        /// </summary>
        public object EndPoint { get; set; }

        public Guid? ParentId { get; set; }
    }
}
