/*
 * Records a support along one edge of a 2D member, selected by Member2D and the Edge index. It
 * holds per-axis constraint types and per-length stiffnesses but no resistances, plus the
 * coordinate definition and origin of the edge frame.
 */
using System;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.StructuralElements
{
    public sealed class ExcelRelConnectsSurfaceEdge : ExcelObjectBase, IHasExcelEdgeIndex, IExcelHasCoordinateDefinition,
        IExcelHasTranslationConstraints<Pressure?>, IExcelHasRotationConstraints<RotationalStiffnessPerLength?>
    {
        public string Member2D { get; set; }

        /// <summary>
        /// An integer index into the member's edges rather than a name. It is nullable, so an edge
        /// can be left unselected.
        /// </summary>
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
        public ExcelCoordinateDefinition? CoordinateDefinition { get; set; }
        public ExcelOrigin? Origin { get; set; }

        // Arbitrary
        public object StartPoint { get; set; }
        /// <summary>
        /// StartPoint and EndPoint are typed object, so they accept any value and any conversion is
        /// left to whoever reads them.
        /// </summary>
        public object EndPoint { get; set; }

        public Guid? ParentId { get; set; }
    }
}
