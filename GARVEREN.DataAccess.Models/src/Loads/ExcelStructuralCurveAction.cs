using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using System;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for member force actions.
    /// </summary>
    public sealed class ExcelStructuralCurveAction
        : ExcelObjectBase,
            IExcelCurveStructuralReference,
            IHasExcelEdgeIndex,
            IExcelHasCoordinateDefinition,
            IExcelHasLoadDirectionVectors<ForcePerLength>,
            IExcelHasLoadDirectionVector<ForcePerLength>
    {
        /// <summary>
        /// Gets or sets the load type.
        /// </summary>
        public ExcelFlexibleEnum<ExcelActionLoadType> Type { get; set; }

        /// <summary>
        /// Gets or sets the force action this load describes.
        /// </summary>
        public ExcelCurveForceAction? ForceAction { get; set; }

        /// <summary>
        /// Gets or sets the linear load distribution.
        /// </summary>
        public ExcelCurveDistribution? Distribution { get; set; }

        /// <summary>
        /// Gets or sets the direction of gravity.
        /// </summary>
        public ExcelActionDirection? Direction { get; set; }

        /// <summary>
        /// Gets or sets the first force value.
        /// </summary>
        [Obsolete("Replaced by Value property, will be removed in a later version of the SDK")]
        public ForcePerLength? Value1 { get => Value; set => Value = value; }

        /// <summary>
        /// Gets or sets the first force value.
        /// </summary>
        public ForcePerLength? Value { get; set; }

        /// <summary>
        /// Gets or sets the second force value.
        /// </summary>
        public ForcePerLength? Value2 { get; set; }

        /// <summary>
        /// Gets or sets the member this load relates to.
        /// </summary>
        public string Member { get; set; }

        /// <summary>
        /// Gets or sets the member rib this load relates to.
        /// </summary>
        public string MemberRib { get; set; }

        /// <summary>
        /// Gets or sets the surface member this load relates to.
        /// </summary>
        public string Member2D { get; set; }

        /// <summary>
        /// Gets or sets the surface member region this load relates to.
        /// </summary>
        public string Member2DRegion { get; set; }

        /// <summary>
        /// Gets or sets the surface member opening this load relates to.
        /// </summary>
        public string Member2DOpening { get; set; }

        /// <summary>
        /// Gets or sets the index of the edge on the specified structural object this load is applied to.
        /// </summary>
        public int? Edge { get; set; }

        /// <summary>
        /// Gets or sets the internal edge name if the edge is an internal one.
        /// </summary>
        public string InternalEdge { get; set; }

        /// <summary>
        /// Gets or sets the load case this load relates to.
        /// </summary>
        public string LoadCase { get; set; }

        /// <summary>
        /// Gets or sets the coordinate system the action is applied in.
        /// </summary>
        public ExcelCoordinateSystem? CoordinateSystem { get; set; }

        /// <summary>
        /// Gets or sets the orientation the forces are defined in.
        /// </summary>
        public ExcelLocation? Location { get; set; }

        /// <inheritdoc />
        public ExcelCoordinateDefinition? CoordinateDefinition { get; set; }

        /// <summary>
        /// Gets or sets the origin of the force on the beam.
        /// </summary>
        public ExcelOrigin? Origin { get; set; }

        /// <summary>
        /// Gets or sets the extent that the force is applied to the beam.
        /// </summary>
        public ExcelExtentOfForceOnBeam? Extent { get; set; }

        /// <summary>
        /// Gets or sets the start location parameter of the member of the edge of the surface member the load is applied
        /// on.
        /// </summary>
        public object StartPoint { get; set; }

        /// <summary>
        /// Gets or sets the end location parameter of the member of the edge of the surface member the load is applied
        /// on.
        /// </summary>
        public object EndPoint { get; set; }

        /// <summary>
        /// Gets or sets the eccentricity for eccentric application of the load.
        /// </summary>
        public Length? EccentricityEy { get; set; }

        /// <summary>
        /// Gets or sets the eccentricity for eccentric application of the load.
        /// </summary>
        public Length? EccentricityEz { get; set; }

        /// <summary>
        /// Gets or sets the identifier of the parent load group.
        /// </summary>
        public Guid? ParentId { get; set; }

        /// <inheritdoc />
        public ExcelLoadDirectionVector<ForcePerLength> DirectionVector { get; set; } =
            new ExcelLoadDirectionVector<ForcePerLength>();

        /// <inheritdoc />
        public ExcelLoadDirectionVector<ForcePerLength> DirectionVector2 { get; set; } =
            new ExcelLoadDirectionVector<ForcePerLength>();
    }
}
