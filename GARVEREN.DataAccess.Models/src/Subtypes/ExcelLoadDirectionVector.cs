using UnitsNet;

namespace GARVEREN.DataAccess.Models.Subtypes
{
    /// <summary>
    /// Holds x,y,z values to represent a <c>load direction</c> vector.
    /// </summary>
    /// <remarks>
    /// Note, values are <c>optional</c> as they are not always needed. In Code annotations for <c>nullable</c> values causes side effects, while we need to compile with C# 7.3.
    /// </remarks>
    /// <typeparam name="TValue">Any type mus implement <see cref="IQuantity"/>.</typeparam>
    public sealed class ExcelLoadDirectionVector<TValue> where TValue : struct, IQuantity
    {
        /// <summary>
        /// Gets or sets the value for direction in X.
        /// </summary>
        public TValue? X { get; set; }

        /// <summary>
        /// Gets or sets the value for direction in Y.
        /// </summary>
        public TValue? Y { get; set; }

        /// <summary>
        /// Gets or sets the value for direction in Z.
        /// </summary>
        public TValue? Z { get; set; }
    }
}
