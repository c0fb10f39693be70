/*
 * Fails validation when the property has a non-null value while a caller-supplied condition on the
 * object being validated is true. The condition gets the stored enum mapper and the instance; the
 * one-argument constructor wraps a mapper-free predicate and stores a null mapper. A null property
 * value passes without evaluating the condition.
 */
namespace GARVEREN.DataAccess.Validation.FluentValidation.Custom
{
    using global::FluentValidation;
    using global::FluentValidation.Validators;

    using GARVEREN.DataAccess.Contracts;
    using GARVEREN.Infrastructure;

    using System;

    internal sealed class CannotHaveValueWhenValidator<TObject> : PropertyValidator<TObject, object>
    {
        private readonly IEnumMapper enumMapper;
        private readonly Func<IEnumMapper, TObject, bool> condition;

        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "The field '{PropertyName}' cannot have a value at this time.";
        }

        public override string Name => "CannotHaveValueWhenValidator";

        /// <summary>
        /// The wrapping lambda ignores its mapper argument, so the null mapper passed along is
        /// never used by this predicate.
        /// </summary>
        public CannotHaveValueWhenValidator(Func<TObject, bool> condition)
            : this((mapper, instance) => condition(instance), null)
        {
        }

        /// <summary>
        /// Only the condition is guarded; the mapper may be null and is handed to the condition
        /// unchanged.
        /// </summary>
        public CannotHaveValueWhenValidator(Func<IEnumMapper, TObject, bool> condition, IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper;
            this.condition = Guard.IsNotNull(condition, nameof(condition));
        }

        public override bool IsValid(ValidationContext<TObject> context, object value)
        {
            // A null property value always passes, so the condition is evaluated only when a value
            // is present.
            if (!Equals(value, null))
            {
                // Condition is true - we can't have a value. Return false.
                var meetsCondition = condition(enumMapper, context.InstanceToValidate);
                if (meetsCondition)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
