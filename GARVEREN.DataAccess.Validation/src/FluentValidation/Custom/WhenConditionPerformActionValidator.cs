using System;
using FluentValidation;
using FluentValidation.Validators;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Custom
{
    /// <summary>
    /// A validator that performs an action when the condition is met
    /// </summary>
    /// <typeparam name="TObject">The type of the instance being validated.</typeparam>
    /// <typeparam name="TValue">The type of the property being validated.</typeparam>
    internal sealed class WhenConditionPerformActionValidator<TObject, TValue> : PropertyValidator<TObject, TValue>
    {
        private readonly Func<TObject, bool> condition;
        private readonly Action<TObject> action;

        /// <summary>
        /// The name of the validator.
        /// </summary>
        public override string Name => "ERR_UNKNOWN";

        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "WhenConditionPerformActionValidator: " +
                   "This message should never show because the validator always returns true for IsValid";
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WhenConditionPerformActionValidator{TObject,TValue}"/> class.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <param name="action">The action.</param>
        public WhenConditionPerformActionValidator(Func<TObject, bool> condition, Action<TObject> action)
        {
            this.condition = Guard.IsNotNull(condition, nameof(condition));
            this.action = Guard.IsNotNull(action, nameof(action));
        }

        /// <summary>
        /// Used for its side effect: the action may change the instance while it is being
        /// validated, and the result is always valid.
        /// </summary>
        public override bool IsValid(ValidationContext<TObject> context, TValue propertyValue)
        {
            var shouldPerformAction = condition(context.InstanceToValidate);
            if (shouldPerformAction)
            {
                // The action runs each time this rule is evaluated and the condition holds, so it
                // must tolerate repeated runs.
                action(context.InstanceToValidate);
            }

            return true;
        }
    }
}
