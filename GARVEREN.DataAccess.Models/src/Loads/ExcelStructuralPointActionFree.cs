using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using System;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for free point actions.
    /// NOTE: X, Y, Z: When CoordinateSystem is set to Location it should be Unset.
    /// </summary>
    public sealed class ExcelStructuralPointActionFree
        : ExcelObjectBase,
            IExcelHasLoadDirectionVector<Force>
    {
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public ExcelFlexibleEnum<ExcelActionLoadType> Type { get; set; }

        /// <summary>
        /// Gets or sets the direction of the load.
        /// Only with Force load type.
        /// </summary>
        public ExcelActionDirection? Direction { get; set; }

        /// <summary>
        /// Gets or sets the value (a force or moment, depending on type of load).
        /// </summary>
        public Force? Value { get; set; }

        /// <summary>
        /// Gets or sets the load case.
        /// </summary>
        public string LoadCase { get; set; }

        /// <summary>
        /// Gets or sets the X-coordinate.
        /// </summary>
        public Length? X { get; set; }

        /// <summary>
        /// Gets or sets the Y-coordinate.
        /// </summary>
        public Length? Y { get; set; }

        /// <summary>
        /// Gets or sets the Z-coordinate.
        /// </summary>
        public Length? Z { get; set; }

        /// <summary>
        /// Gets or sets the coordinate system the load is applied in.
        /// </summary>
        public ExcelCoordinateSystem? CoordinateSystem { get; set; }

        /// <inheritdoc />
        public ExcelLoadDirectionVector<Force> DirectionVector { get; set; } =
            new ExcelLoadDirectionVector<Force>();
    }
}
