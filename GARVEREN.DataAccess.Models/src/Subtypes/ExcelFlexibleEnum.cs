/*
 * Holds a value of enum T or, for text that names no member, that text together with the member
 * whose numeric value is int.MaxValue. The string constructor tries Enum.TryParse first and keeps
 * the text only when parsing fails, and ToString gives that text back in place of the member name.
 * Equals and GetHashCode use both the enum value and the text. The == and != operators against T?
 * look only at the enum value, while those against string compare the ToString result ignoring
 * case.
 */
using System;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Models.Subtypes
{
    /// <summary>
    /// Holds a value of the enum <typeparamref name="T"/>, or a free text when the value is the <c>Other</c> member of the enum.
    /// </summary>
    /// <typeparam name="T">The enum type, that must define an <c>Other</c> member with the value <see cref="int.MaxValue"/>.</typeparam>
    public sealed class ExcelFlexibleEnum<T> : ExcelBaseFlexibleEnum, IEquatable<ExcelFlexibleEnum<T>>
        where T : struct, Enum
    {
        /// <summary>
        /// Enum.Parse accepts a numeric string and returns int.MaxValue even when T has no member
        /// with that value, so each constructor checks the result with Guard.IsDefined.
        /// </summary>
        private static readonly T otherEnumValue = (T)Enum.Parse(typeof(T), int.MaxValue.ToString());

        private readonly T enumValue;

        private readonly string otherValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelFlexibleEnum{T}"/> class.
        /// </summary>
        public ExcelFlexibleEnum()
        {
            Guard.IsDefined(otherEnumValue, "\"Other\" value");

            // default(T) is the enum's zero value, and no text is stored.
            this.enumValue = default(T);
            this.otherValue = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelFlexibleEnum{T}"/> class.
        /// </summary>
        /// <param name="value">The enum value.</param>
        public ExcelFlexibleEnum(T value)
        {
            Guard.IsDefined(value, nameof(value));
            Guard.IsDefined(otherEnumValue, "\"Other\" value");

            this.enumValue = value;
            this.otherValue = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelFlexibleEnum{T}"/> class.
        /// </summary>
        /// <param name="other">The name of an enum member, or any other text that is kept as the <c>Other</c> value.</param>
        public ExcelFlexibleEnum(string other)
        {
            Guard.IsDefined(otherEnumValue, "\"Other\" value");
            Guard.IsNotNull(other, nameof(other));

            // For an enum with Beam and Other members, "Beam" parses to Beam with no text, while
            // "Truss" fails and is stored as text with the Other value. A numeric text such as "5"
            // also parses, to that number, and blank text is stored as the Other text without
            // being parsed.
            if (!string.IsNullOrWhiteSpace(other) && Enum.TryParse(other, out T parsedValue))
            {
                this.enumValue = parsedValue;
                this.otherValue = null;
                return;
            }

            this.enumValue = otherEnumValue;
            this.otherValue = other;
        }

        /// <summary>
        /// Gets the enum value.
        /// </summary>
        public T Value => this.enumValue;

        #region Overrides of ExcelBaseFlexibleEnum

        /// <inheritdoc />
        public override Type EnumType => typeof(T);

        /// <inheritdoc />
        public override object EnumValue => this.enumValue;

        /// <inheritdoc />
        public override bool IsOther => this.enumValue.Equals(otherEnumValue);

        #endregion

        #region Overrides of Object

        public override string ToString()
        {
            // The member name is used unless the value is Other with non-blank text, so a wrapper
            // built from " " still prints "Other".
            if (!this.enumValue.Equals(otherEnumValue) || string.IsNullOrWhiteSpace(this.otherValue))
            {
                return this.enumValue.ToString();
            }

            return this.otherValue;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is ExcelFlexibleEnum<T> flexibleEnum && this.Equals(flexibleEnum);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The multiplier 397 mixes the two fields, and unchecked lets the product wrap
                // instead of throwing. A null text adds 0.
                return (this.enumValue.GetHashCode() * 397) ^ (this.otherValue != null ? this.otherValue.GetHashCode() : 0);
            }
        }

        #endregion

        #region Implementation of IEquatable

        public bool Equals(ExcelFlexibleEnum<T> other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // string.Equals here is ordinal and case-sensitive, so Other wrappers holding "Truss"
            // and "truss" differ, although == against the string "truss" matches either.
            return this.enumValue.Equals(other.enumValue) && string.Equals(this.otherValue, other.otherValue);
        }

        #endregion

        #region Conversion operators

        public static explicit operator T(ExcelFlexibleEnum<T> value)
        {
            // A null wrapper becomes default(T). An Other wrapper gives the Other member, and its
            // text is dropped.
            return value is null ? default(T) : value.Value;
        }

        public static explicit operator T?(ExcelFlexibleEnum<T> value)
        {
            return value is null ? default(T?) : value.Value;
        }

        public static explicit operator string(ExcelFlexibleEnum<T> value)
        {
            return value is null ? null : value.ToString();
        }

        public static explicit operator int(ExcelFlexibleEnum<T> value)
        {
            // Convert.ToInt32 gives the enum's numeric value, so an Other wrapper converts to
            // int.MaxValue.
            return value is null ? 0 : Convert.ToInt32(value.Value);
        }

        public static explicit operator int?(ExcelFlexibleEnum<T> value)
        {
            return value is null ? default(int?) : Convert.ToInt32(value.Value);
        }

        public static explicit operator long(ExcelFlexibleEnum<T> value)
        {
            return value is null ? 0L : Convert.ToInt64(value.Value);
        }

        public static explicit operator long?(ExcelFlexibleEnum<T> value)
        {
            return value is null ? default(long?) : Convert.ToInt64(value.Value);
        }

        public static implicit operator ExcelFlexibleEnum<T>(T value)
        {
            // An undefined value such as (T)99 throws here instead of producing a wrapper.
            Guard.IsDefined(value, nameof(value));
            Guard.IsDefined(otherEnumValue, "\"Other\" value");

            return new ExcelFlexibleEnum<T>(value);
        }

        public static implicit operator ExcelFlexibleEnum<T>(T? value)
        {
            Guard.IsDefined(otherEnumValue, "\"Other\" value");

            // A missing value gives a null wrapper rather than one holding default(T).
            return value.HasValue ? new ExcelFlexibleEnum<T>(value.Value) : null;
        }

        public static implicit operator ExcelFlexibleEnum<T>(string value)
        {
            Guard.IsDefined(otherEnumValue, "\"Other\" value");

            // Only null gives a null wrapper. An empty string goes to the text constructor and
            // becomes Other with empty text.
            return value != null ? new ExcelFlexibleEnum<T>(value) : null;
        }

        #endregion

        #region Equality operators

        public static bool operator ==(ExcelFlexibleEnum<T> flexibleEnum, T? enumValue)
        {
            // A null wrapper and a T? with no value count as equal.
            if (flexibleEnum is null && !enumValue.HasValue)
            {
                return true;
            }

            if (flexibleEnum is null)
            {
                return false;
            }

            // Only the enum value is compared, so any Other wrapper equals Other whatever its
            // text.
            return object.Equals(flexibleEnum.Value, enumValue);
        }

        public static bool operator !=(ExcelFlexibleEnum<T> flexibleEnum, T? enumValue)
        {
            if (flexibleEnum is null && !enumValue.HasValue)
            {
                return false;
            }

            if (flexibleEnum is null)
            {
                return true;
            }

            return !object.Equals(flexibleEnum.Value, enumValue);
        }

        public static bool operator ==(ExcelFlexibleEnum<T> flexibleEnum, string value)
        {
            if (flexibleEnum is null && value == null)
            {
                return true;
            }

            if (flexibleEnum is null)
            {
                return false;
            }

            // Matching ignores case, so a Beam wrapper equals "BEAM", and an Other wrapper holding
            // "Truss" equals "truss".
            return string.Equals(flexibleEnum.ToString(), value, StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool operator !=(ExcelFlexibleEnum<T> flexibleEnum, string value)
        {
            if (flexibleEnum is null && value == null)
            {
                return false;
            }

            if (flexibleEnum is null)
            {
                return true;
            }

            return !string.Equals(flexibleEnum.ToString(), value, StringComparison.InvariantCultureIgnoreCase);
        }

        #endregion
    }
}
