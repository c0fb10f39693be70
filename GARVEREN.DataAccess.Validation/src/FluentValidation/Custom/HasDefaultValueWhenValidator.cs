using FluentValidation;
using FluentValidation.Validators;
using GARVEREN.Infrastructure;
using System;
using System.Collections.Generic;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Custom
{
    /// <summary>
    /// A validator that marks the <see cref="TValue"/> as invalid when a condition is met
    /// </summary>
    /// <typeparam name="TObject">The type of the instance being validated.</typeparam>
    /// <typeparam name="TValue">The type of the property being validated.</typeparam>
    internal sealed class HasDefaultValueWhenValidator<TObject, TValue> : PropertyValidator<TObject, TValue>
    {

        /// <summary>
        /// The condition receives the whole instance, so the default can depend on other fields.
        /// </summary>
        private readonly Func<TObject, bool> condition;
        private readonly Action<TObject> actionToPerform;

        /// <summary>
        /// The message text states that IsValid always returns true, so a failure under this
        /// validator is not expected.
        /// </summary>
        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "HasDefaultValueWhenValidator: " +
                   "This message should never show because the validator always returns true for IsValid";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HasDefaultValueWhenValidator{TObject,TValue}"/> class.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <param name="actionToPerformWhenValueIsNull">The action to perform when value is null.</param>
        public HasDefaultValueWhenValidator(Func<TObject, bool> condition, Action<TObject> actionToPerformWhenValueIsNull)
        {
            // Both the condition and the action are required and are checked for null at
            // construction.
            this.condition = Guard.IsNotNull(condition, nameof(condition));
            actionToPerform = Guard.IsNotNull(actionToPerformWhenValueIsNull, nameof(actionToPerformWhenValueIsNull));
        }

        /// <summary>
        /// The name of the validator.
        /// </summary>
        public override string Name => "ERR_UNKNOWN";

        public override bool IsValid(ValidationContext<TObject> context, TValue value)
        {
            // Only an empty value (its type's default: null, or Guid.Empty for an id) is given its default,
            // and only when the condition holds.
            if (EqualityComparer<TValue>.Default.Equals(value, default) && condition(context.InstanceToValidate))
            {
                actionToPerform(context.InstanceToValidate);
            }

            return true;
        }
    }
}
