using System;

namespace GARVEREN.DataAccess.Models.Subtypes
{
    /// <summary>
    /// Provides a non-generic access to a <see cref="ExcelFlexibleEnum{T}"/>.
    /// </summary>
    public abstract class ExcelBaseFlexibleEnum
    {
        /// <summary>
        /// Gets a <see cref="Type"/> for the underlying enum type.
        /// </summary>
        public abstract Type EnumType { get; }

        /// <summary>
        /// Gets the underlying enum value.
        /// </summary>
        public abstract object EnumValue { get; }

        /// <summary>
        /// Gets a value indicating whether, this class represents a <c>Other</c> value or not.
        /// </summary>
        public abstract bool IsOther { get; }
    }
}
