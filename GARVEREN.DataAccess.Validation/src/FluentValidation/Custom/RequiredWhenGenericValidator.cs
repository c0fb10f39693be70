using System;
using FluentValidation;
using FluentValidation.Validators;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Custom
{
    /// <summary>
    /// Validator to mark a propertt as required when a condition is met
    /// </summary>
    /// <typeparam name="TObject">The type of the instance being validated.</typeparam>
    /// <typeparam name="TValue">The type of the property being validated.</typeparam>
    internal sealed class RequiredWhenGenericValidator<TObject, TValue> : PropertyValidator<TObject, TValue>
    {
        /// <summary>
        /// Evaluated against the whole instance each time a value is validated.
        /// </summary>
        private readonly Func<TObject, bool> condition;

        /// <summary>
        /// The name of the validator.
        /// </summary>
        public override string Name => "RequiredWhenGenericValidator";

        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "The field '{PropertyName}' is required.";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RequiredWhenGenericValidator{TObject,TValue}"/> class.
        /// </summary>
        /// <param name="condition">The condition.</param>
        public RequiredWhenGenericValidator(Func<TObject, bool> condition)
        {
            this.condition = Guard.IsNotNull(condition, nameof(condition));
        }

        /// <summary>
        /// Checks if the value of this validator has is valid.
        /// <para>This is only false when the condition validation message is met and there is no value specified.</para>
        /// </summary>
        /// <param name="context">The context of the validation.</param>
        /// <param name="propertyValue">The value that need to be validated.</param>
        /// <returns>True when valid otherwise false.</returns>
        public override bool IsValid(ValidationContext<TObject> context, TValue propertyValue)
        {
            // The condition is always evaluated, even when a value is present; when it does not
            // hold, any value, including null, passes.
            var shouldApplyValidation = condition(context.InstanceToValidate);
            // Only null counts as missing, so an empty string or zero passes.
            return !shouldApplyValidation || !object.Equals(propertyValue, null);
        }
    }
}
