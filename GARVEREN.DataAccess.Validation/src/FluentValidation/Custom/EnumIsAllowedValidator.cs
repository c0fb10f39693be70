using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using FluentValidation.Validators;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Custom
{
    /// <summary>
    /// Validator to validate if an enum value is allowed.
    /// </summary>
    /// <typeparam name="TObject">The type of the instance being validated.</typeparam>
    /// <typeparam name="TValue">The type of the property being validated.</typeparam>
    /// <typeparam name="TEnum">The type of the enum to validate</typeparam>
    internal sealed class EnumIsAllowedValidator<TObject, TValue, TEnum> : PropertyValidator<TObject, TValue> where TEnum : struct, Enum
    {
        /// <summary>
        /// The condition is stored so the allowed set can be applied selectively; the one-argument
        /// constructor uses a condition that is always true.
        /// </summary>
        private readonly Func<TObject, bool> condition;
        private readonly IExcelEnumToStringMapper enumMapper;
        /// <summary>
        /// Copied to an array once, so later changes to the source sequence, or repeated
        /// enumeration of it, do not affect validation.
        /// </summary>
        private readonly TEnum[] allowedEnumValues;

        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "The field '{PropertyName}' has as value '{EnumValueMapped}' which is not allowed. " +
                   "Allowed values are: '{AllowedValues}'";
        }

        /// <summary>
        /// The name of the validator.
        /// </summary>
        public override string Name => "EnumIsAllowedValidator";

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumIsAllowedValidator{TObject,TValue,TEnum}"/> class.
        /// </summary>
        /// <param name="allowedValues">The allowed values.</param>
        /// <param name="enumMapper">The enum mapper.</param>
        public EnumIsAllowedValidator(IEnumerable<TEnum> allowedValues, IExcelEnumToStringMapper enumMapper) :
            this(instance => true, allowedValues, enumMapper)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumIsAllowedValidator{TObject,TValue,TEnum}"/> class.
        /// This function allows for dynamic checking. For example if you can do something when this enum the must have
        /// less values.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <param name="allowedValues">The allowed values.</param>
        /// <param name="enumMapper">The enum mapper.</param>
        public EnumIsAllowedValidator(Func<TObject, bool> condition, IEnumerable<TEnum> allowedValues,
            IExcelEnumToStringMapper enumMapper)
        {
            // All three arguments are required; Guard rejects a null mapper, value list or
            // condition when the validator is built.
            this.enumMapper = Guard.IsNotNull(enumMapper, nameof(enumMapper));
            allowedEnumValues = Guard.IsNotNull(allowedValues, nameof(allowedValues)).ToArray();
            this.condition = Guard.IsNotNull(condition, nameof(condition));
        }

        private string GetEnumValue(TEnum value)
        {
            // Produces the spreadsheet text for an enum value, used to fill {EnumValueMapped} and
            // {AllowedValues} in the message.
            return enumMapper.EnumToString(typeof(TEnum), value);
        }

        public override bool IsValid(ValidationContext<TObject> context, TValue value)
        {
            // A missing value, or a row the condition does not hold for, is not checked.
            if (object.Equals(value, null) || !condition(context.InstanceToValidate))
            {
                return true;
            }

            var enumValue = (TEnum)Enum.ToObject(typeof(TEnum), value);
            if (allowedEnumValues.Contains(enumValue))
            {
                return true;
            }

            context.MessageFormatter.AppendArgument("EnumValueMapped", GetEnumValue(enumValue))
                   .AppendArgument("AllowedValues", string.Join(", ", allowedEnumValues.Select(GetEnumValue)));
            return false;
        }
    }
}
