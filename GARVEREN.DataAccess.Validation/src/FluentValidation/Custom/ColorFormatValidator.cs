using System.Globalization;
using FluentValidation;
using FluentValidation.Validators;
using System.Reflection;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Custom
{
    /// <summary>
    /// Validator for color format
    /// </summary>
    /// <typeparam name="TObject">The type of the object.</typeparam>
    /// <typeparam name="TValue">The type of the value.</typeparam>
    /// <seealso cref="FluentValidation.Validators.PropertyValidator{TObject,TValue}" />
    internal sealed class ColorFormatValidator<TObject, TValue> : PropertyValidator<TObject, TValue>
    {
        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "The field '{PropertyName}' has invalid color format '{PropertyValue}'.";
        }
        /// <summary>
        /// The name of the validator.
        /// </summary>
        public override string Name => "ColorFormatValidator";

        /// <summary>
        /// Determines whether the specified context is valid.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="propertyValue">The property value.</param>
        /// <returns>
        ///   <c>true</c> if the specified context is valid; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsValid(ValidationContext<TObject> context, TValue propertyValue)
        {
            // Null, non-string or blank values are not errors; the else branch clears them
            // instead.
            if (propertyValue is string text && !string.IsNullOrWhiteSpace(text))
            {
                if (!text.StartsWith("#"))
                    return false;

                text = text.Substring(1);

                // After the '#' is removed, 6 digits mean RGB and 8 mean ARGB, so '#FF0000' and
                // '#80FF0000' pass but '#F00' fails.
                if (text.Length != 6 && text.Length != 8)
                    return false;

                // A 6-digit value gets an opaque alpha prefix, so 'FF0000' becomes 'FFFF0000' and
                // both lengths parse as one 32-bit value.
                text = text.Length == 6 ? "FF" + text : text;

                if (!uint.TryParse(text, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint hex))
                    return false;
            }
            else
            {
                // The property is looked up on the instance's runtime type by the validated
                // property name, and when found its value is set to null, so a blank string is
                // stored as no colour at all.
                PropertyInfo property = context.InstanceToValidate.GetType().GetProperty(context.PropertyName);
                property?.SetValue(context.InstanceToValidate, null);
            }

            return true;
        }
    }
}
