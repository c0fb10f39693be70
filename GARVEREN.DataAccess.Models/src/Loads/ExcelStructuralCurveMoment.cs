using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using System;
using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for member moment loads.
    /// </summary>
    public sealed class ExcelStructuralCurveMoment
        : ExcelObjectBase,
            IExcelCurveStructuralReference,
            IHasExcelEdgeIndex,
            IExcelHasCoordinateDefinition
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
        /// Gets or sets the moment direction.
        /// </summary>
        public ExcelMomentDirection? Direction { get; set; }

        /// <summary>
        /// Gets or sets the first moment value.
        /// </summary>
        public TorquePerLength? Value1 { get; set; }

        /// <summary>
        /// Gets or sets the second moment value.
        /// </summary>
        public TorquePerLength? Value2 { get; set; }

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
        /// Gets or sets the identifier of the parent load group.
        /// </summary>
        public Guid? ParentId { get; set; }
    }
}
