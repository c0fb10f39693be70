using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for free surface actions.
    /// </summary>
    public sealed class ExcelStructuralSurfaceActionFree
        : ExcelObjectBase,
            IExcelHasNodeCoordinates
    {
        /// <summary>
        /// Gets or sets the direction of the load.
        /// </summary>
        public ExcelActionDirection? Direction { get; set; }

        /// <summary>
        /// Gets or sets the load type.
        /// </summary>
        public ExcelFlexibleEnum<ExcelActionLoadType> Type { get; set; }

        /// <summary>
        /// Gets or sets the type of distribution.
        /// </summary>
        public ExcelSurfaceDistribution? Distribution { get; set; }

        /// <summary>
        /// Gets or sets the value of the load.
        /// </summary>
        public ExcelStructuralSurfaceActionFreeLoadDefinition Q { get; set; }

        /// <summary>
        /// Gets or sets the load case this load is applied to.
        /// </summary>
        public string LoadCase { get; set; }

        /// <summary>
        /// Gets or sets the validity range type of this action.
        /// </summary>
        public ExcelValidity? Validity { get; set; }

        /// <summary>
        /// Gets or sets the start of the validity range.
        /// Can be negative, meaning «before the first node».
        /// </summary>
        public Length? ValidityFrom { get; set; }

        /// <summary>
        /// Gets or sets the end of the validity range.
        /// Can be negative, meaning «before the first node».
        /// </summary>
        public Length? ValidityTo { get; set; }

        /// <summary>
        /// Gets or sets the direction of the Z local coordinate of the load.
        /// </summary>
        public ExcelLocalZDirection? LocalZDirection { get; set; }

        /// <inheritdoc />
        public Length?[] CoordinatesX { get; set; }

        /// <inheritdoc />
        public Length?[] CoordinatesY { get; set; }

        /// <inheritdoc />
        public Length?[] CoordinatesZ { get; set; }

        /// <summary>
        /// Gets or sets the list of edge lines that define this load.
        /// The first item must be a linear action.
        /// Others may appear if all actions are arcs or circles.
        /// </summary>
        public ExcelCurveShape[] EdgeShapes { get; set; }

        /// <summary>
        /// Gets or sets the coordinate system the load is defined in.
        /// </summary>
        public ExcelFreeLoadCoordinateSystem? CoordinateSystem { get; set; }

        /// <inheritdoc />
        public ExcelLocation? Location { get; set; }
    }
}
