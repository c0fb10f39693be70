using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Models.Subtypes.CrossSectionShape
{
    /// <summary>
    /// Holds information for a 2D point.
    /// </summary>
    public sealed class ExcelPoint2D
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelPoint2D"/> class.
        /// </summary>
        public ExcelPoint2D()
        {
            // Needed to construct it
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelPoint2D"/> class.
        /// </summary>
        /// <param name="xAndY">The x and y value, use to create both points.</param>
        public ExcelPoint2D(Length xAndY) : this(xAndY, xAndY)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelPoint2D"/> class.
        /// </summary>
        /// <param name="x">The x value.</param>
        /// <param name="y">The y value.</param>
        internal ExcelPoint2D(double x, double y) : this(Length.FromMillimeters(x), Length.FromMillimeters(y))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelPoint2D"/> class.
        /// </summary>
        /// <param name="x">The x value.</param>
        /// <param name="y">The y value.</param>
        public ExcelPoint2D(Length x, Length y)
        {
            // X and Y are nullable but this constructor always sets both; only the parameterless
            // constructor leaves them null.
            this.X = x;
            this.Y = y;
        }

        /// <summary>
        /// Gets the x value.
        /// </summary>
        public Length? X { get; set; }

        /// <summary>
        /// Gets the y value.
        /// </summary>
        public Length? Y { get; set; }
    }
}
