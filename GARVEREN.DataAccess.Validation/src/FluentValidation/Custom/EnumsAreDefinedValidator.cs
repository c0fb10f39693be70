/*
 * Checks a property whose string form is a semicolon-separated list, requiring every item to map
 * to a member of the given enum type through the enum mapper. IsValid splits the text and hands
 * each item to IsEnumIsValid, stopping at the first failure. On failure it adds the enum type name
 * and the rejected item as message arguments for the default template. Null, empty or
 * whitespace-only values pass.
 */
namespace GARVEREN.DataAccess.Validation.FluentValidation.Custom
{
    using global::FluentValidation;
    using System;

    using global::FluentValidation.Validators;
    using GARVEREN.DataAccess.Contracts;
    using GARVEREN.Infrastructure;

    /// <summary>
    /// Validator that ensures that all enums listed in a string separate value are valid.
    /// </summary>
    internal sealed class EnumsAreDefinedValidator<TObject, TValue> : PropertyValidator<TObject, TValue>
    {
        private readonly IEnumMapper enumMapper;
        private readonly Type enumType;

        public override string Name => "EnumIsDefinedValidator";

        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "The field '{PropertyName}' has invalid value '{PropertyValue}'. It could not be parsed as '{ExpectedTypeName}'.";
        }

        public EnumsAreDefinedValidator(Type enumType, IEnumMapper enumMapper)
        {
            this.enumMapper = Guard.IsNotNull(enumMapper, nameof(enumMapper));
            this.enumType = Guard.IsNotNull(enumType, nameof(enumType));
        }

        public override bool IsValid(ValidationContext<TObject> context, TValue propertyValue)
        {
            // Any TValue is turned into text with ToString; a null value gives null here.
            var value = propertyValue?.ToString();
            if (string.IsNullOrWhiteSpace(value))
            {
                return true;
            }

            // For example, "Red;Blue" yields "Red" and "Blue". Items are not trimmed, so "Red;
            // Blue" sends " Blue" with its leading space to the mapper, and a trailing ';' sends
            // an empty item.
            var values = value.Split(';');
            foreach (var singleValue in values)
            {
                if (!IsEnumIsValid(singleValue, context.MessageFormatter))
                {
                    // if one fails, then all value are considered invalid.
                    return false;
                }
            }

            return true;
        }

        private bool IsEnumIsValid(string stringValue, global::FluentValidation.Internal.MessageFormatter formatter)
        {
            // A null result means the item could not be mapped to the enum type.
            var enumResult = enumMapper.StringToEnum(enumType, stringValue);
            if (enumResult == null)
            {
                // These arguments fill the {ExpectedTypeName} and {PropertyValue} placeholders, so
                // the message names the single failing item rather than the whole list.
                formatter.AppendArgument("ExpectedTypeName", enumType.Name);
                formatter.AppendArgument("PropertyValue", stringValue);
                return false;
            }

            return true;
        }
    }
}
