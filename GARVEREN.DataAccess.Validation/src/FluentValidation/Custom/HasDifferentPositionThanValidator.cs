using GARVEREN.DataAccess.Models.Extensions;
using System;
using System.Linq.Expressions;
using FluentValidation;
using FluentValidation.Validators;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Custom
{
    /// <summary>
    /// Checks if the value of the property is not equal to the value of another property
    /// </summary>
    /// <typeparam name="TObject">The type of the instance being validated.</typeparam>
    /// <typeparam name="TValue">The type of the property being validated.</typeparam>
    internal sealed class HasDifferentPositionThanValidator<TObject, TValue> : PropertyValidator<TObject, TValue>
    {
        /// <summary>
        /// Stored as an expression over the instance, so the other field can be named in the
        /// message and its value compared.
        /// </summary>
        private readonly Expression<Func<TObject, object>> otherValue;

        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            // {OtherField} is a custom placeholder that must be supplied as an argument when the
            // check fails.
            return "The field '{PropertyName}' must have different position than '{OtherField}'";
        }

        /// <summary>
        /// The name of the validator.
        /// </summary>
        public override string Name => "HasDifferentPositionThanValidator";

        /// <summary>
        /// Initializes a new instance of the <see cref="HasDifferentPositionThanValidator{TObject,TValue}" /> class.
        /// </summary>
        /// <param name="otherValue">The value to compare with.</param>
        public HasDifferentPositionThanValidator(Expression<Func<TObject, object>> otherValue)
        {
            this.otherValue = otherValue;
        }

        public override bool IsValid(ValidationContext<TObject> context, TValue value)
        {
            var other = otherValue.Compile()(context.InstanceToValidate);
            // A missing position on either side is not compared.
            if (object.Equals(value, null) || other == null || !((object)value).UnitsNetEquals(other))
            {
                return true;
            }

            context.MessageFormatter.AppendArgument("OtherField", otherValue.GetDefaultDisplayName());
            return false;
        }
    }
}
