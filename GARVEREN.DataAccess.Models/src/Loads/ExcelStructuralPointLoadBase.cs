using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using System;
using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// Shared base for point loads that attach to a node or a member: the point action class uses
    /// Force with ExcelActionDirection, and the point moment class uses Torque with
    /// ExcelMomentDirection. TValue must be a struct quantity so that Value can be nullable and
    /// left unset for loads that sit only on nodes. TDirection must be a struct enum for the same
    /// reason, and it lets each subclass keep its own set of direction values. PositionX and DeltaX
    /// are typed as object rather than Length, so they can hold whatever form the sheet gives, such
    /// as a length or another value.
    /// </summary>
    public abstract class ExcelStructuralPointLoadBase<TValue, TDirection>
        : ExcelObjectBase,
            IExcelPointStructuralReference,
            IExcelHasCoordinateDefinition
        where TValue : struct, IQuantity
        where TDirection : struct, Enum
    {
        /// <summary>
        /// Gets or sets the force action this load describes.
        /// This maps to the value of <see cref="ExcelActionType"/> for the load cases specified in the load.
        /// </summary>
        public ExcelPointForceAction? ForceAction { get; set; }

        /// <summary>
        /// Gets or sets the load type.
        /// </summary>
        public ExcelFlexibleEnum<ExcelActionLoadType> Type { get; set; }

        /// <summary>
        /// Gets or sets the force value's direction.
        /// </summary>
        public TDirection? Direction { get; set; }

        /// <summary>
        /// Gets or sets the first force value.
        /// May be unset when load is only on nodes.
        /// </summary>
        public TValue? Value { get; set; }

        /// <summary>
        /// Gets or sets the node this load relates to.
        /// While this is redundant considering the load relates to the node, it helps importers to prevent reading
        /// the points Elements collection for the information.
        /// </summary>
        public string ReferenceNode { get; set; }

        /// <summary>
        /// Gets or sets the member this load relates to.
        /// </summary>
        public string ReferenceMember { get; set; }

        /// <summary>
        /// Gets or sets the load case this load relates to.
        /// </summary>
        public string LoadCase { get; set; }

        /// <inheritdoc />
        public ExcelCoordinateDefinition? CoordinateDefinition { get; set; }

        /// <summary>
        /// Gets or sets the X-coordinate or curvilinear length.
        /// May be unset when load is only on nodes.
        /// </summary>
        public object PositionX { get; set; }

        /// <summary>
        /// Gets or sets the origin along the beam local Y and Z axis.
        /// </summary>
        public ExcelOrigin? Origin { get; set; }

        /// <summary>
        /// Gets or sets the coordinate system the action is applied in.
        /// </summary>
        public ExcelCoordinateSystem? CoordinateSystem { get; set; }

        /// <summary>
        /// Gets or sets the repeat count.
        /// A value of 0 sets the default value of 1.
        /// </summary>
        public int? Repeat { get; set; }

        /// <summary>
        /// Gets or sets the distance to the next action (default value = 0).
        /// A value defined here with Repeat being unset will be ignored.
        /// </summary>
        public object DeltaX { get; set; }
    }
}
