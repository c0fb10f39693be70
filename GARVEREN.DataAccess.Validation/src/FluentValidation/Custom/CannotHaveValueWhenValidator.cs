using System;
using FluentValidation;
using FluentValidation.Validators;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Custom
{
    /// <summary>
    /// A validator that marks the <see cref="TValue"/> as invalid when a condition is met
    /// </summary>
    /// <typeparam name="TObject">The type of the instance being validated.</typeparam>
    /// <typeparam name="TValue">The type of the property being validated.</typeparam>
    internal sealed class CannotHaveValueWhenValidator<TObject, TValue> : PropertyValidator<TObject, TValue>
    {
        /// <summary>
        /// Evaluated against the whole instance, so the rule can depend on other fields.
        /// </summary>
        private readonly Func<TObject, bool> condition;

        /// <summary>
        /// Initializes a new instance of the <see cref="CannotHaveValueWhenValidator{TObject,TValue}"/> class.
        /// </summary>
        /// <param name="condition">The condition.</param>
        public CannotHaveValueWhenValidator(Func<TObject, bool> condition)
        {
            // The condition must not be null; Guard rejects it at construction time.
            this.condition = Guard.IsNotNull(condition, nameof(condition));
        }

        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "The field '{PropertyName}' cannot have a value at this time.";
        }

        /// <summary>
        /// The name of the validator.
        /// </summary>
        public override string Name => "CannotHaveValueWhenValidator";

        /// <summary>
        /// Checks if the value of this validator has is valid.
        /// </summary>
        /// <param name="context">The context of the validation.</param>
        /// <param name="value">The value that need to be validated.</param>
        /// <returns>True when valid otherwise false.</returns>
        public override bool IsValid(ValidationContext<TObject> context, TValue value)
        {
            // A null value always passes, and the condition is evaluated only when a value is
            // present; the check fails only when a value exists and the condition holds.
            if (!object.Equals(value, null))
            {
                var conditionMet = condition(context.InstanceToValidate);
                if (conditionMet)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
