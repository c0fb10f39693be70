using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using System;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for free member forces.
    /// </summary>
    public sealed class ExcelStructuralCurveActionFree
        : ExcelObjectBase,
            IExcelHasNodeCoordinates,
            IExcelHasLoadDirectionVectors<ForcePerLength>,
            IExcelHasLoadDirectionVector<ForcePerLength>
    {
        /// <summary>
        /// Gets or sets the load type.
        /// </summary>
        public ExcelFlexibleEnum<ExcelActionLoadType> Type { get; set; }

        /// <summary>
        /// Gets or sets the linear load distribution.
        /// </summary>
        public ExcelCurveDistribution? Distribution { get; set; }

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
        /// Gets or sets the load case this load relates to.
        /// </summary>
        public string LoadCase { get; set; }

        /// <summary>
        /// Gets or sets the segments for a <see cref="ExcelCurveDistribution.Segment"/> action distribution.
        /// </summary>
        public ExcelCurveShape[] Segments { get; set; }

        /// <summary>
        /// Gets or sets the coordinate system the action is applied in.
        /// </summary>
        public ExcelCoordinateSystem? CoordinateSystem { get; set; }

        /// <summary>
        /// Gets or sets the orientation the forces are defined in.
        /// </summary>
        public ExcelLocation? Location { get; set; }

        /// <inheritdoc />
        public Length?[] CoordinatesX { get; set; }

        /// <inheritdoc />
        public Length?[] CoordinatesY { get; set; }

        /// <inheritdoc />
        public Length?[] CoordinatesZ { get; set; }

        /// <summary>
        /// Gets or sets the direction of gravity.
        /// </summary>
        public ExcelActionDirection? Direction { get; set; }

        /// <inheritdoc />
        public ExcelLoadDirectionVector<ForcePerLength> DirectionVector { get; set; } =
            new ExcelLoadDirectionVector<ForcePerLength>();

        /// <inheritdoc />
        public ExcelLoadDirectionVector<ForcePerLength> DirectionVector2 { get; set; } =
            new ExcelLoadDirectionVector<ForcePerLength>();
    }
}
