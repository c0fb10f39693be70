using UnitsNet;
using System.Globalization;
using System;
using FluentValidation;
using FluentValidation.Validators;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Custom
{
    /// <summary>
    /// Validator to check if the value of a key between the lower and upper bound.
    /// <para>Default it also includes the outer bounds.</para>
    /// </summary>
    /// <seealso cref="FluentValidation.Validators.PropertyValidator{TObject,TValue}" />
    internal sealed class IsInRangeValidator<TObject, TValue> : PropertyValidator<TObject, TValue>
    {
        private readonly double lowerBound;
        private readonly double upperBound;
        private readonly Func<TObject, bool> condition;

        /// <summary>
        /// {LowerBound} and {UpperBound} must be supplied as arguments when the check fails.
        /// </summary>
        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "The field '{PropertyName}' must be between {LowerBound} and {UpperBound}";
        }

        /// <summary>
        /// The name of the validator.
        /// </summary>
        public override string Name => "IsInRangeValidator";

        /// <summary>
        /// Initializes a new instance of the <see cref="IsInRangeValidator{TObject,TValue}"/> class.
        /// </summary>
        /// <param name="lowerBound">The lower bound.</param>
        /// <param name="upperBound">The upper bound.</param>
        public IsInRangeValidator(double lowerBound, double upperBound) : this(instance => true, lowerBound, upperBound)
        {

        }

        /// <summary>
        /// Gets or sets whether the lower bound number is included
        /// </summary>
        public bool IsLowerBoundInclusive { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the upper bound number is included
        /// </summary>
        public bool IsUpperBoundInclusive { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="IsInRangeValidator{TObject,TValue}"/> class.
        /// </summary>
        /// <param name="condition">The condition.</param>
        /// <param name="lowerBound">The lower bound.</param>
        /// <param name="upperBound">The upper bound.</param>
        public IsInRangeValidator(Func<TObject, bool> condition, double lowerBound, double upperBound)
        {
            // The bounds are stored as given and not checked against each other.
            this.condition = Guard.IsNotNull(condition, nameof(condition));
            this.lowerBound = lowerBound;
            this.upperBound = upperBound;
        }

        public override bool IsValid(ValidationContext<TObject> context, TValue value)
        {
            // A missing value, or a row the condition does not hold for, is not checked.
            if (object.Equals(value, null) || !condition(context.InstanceToValidate))
            {
                return true;
            }

            var number = value is IQuantity quantity ? (double)quantity.Value : Convert.ToDouble(value, CultureInfo.InvariantCulture);
            var isAboveLowerBound = IsLowerBoundInclusive ? number >= lowerBound : number > lowerBound;
            var isBelowUpperBound = IsUpperBoundInclusive ? number <= upperBound : number < upperBound;
            if (isAboveLowerBound && isBelowUpperBound)
            {
                return true;
            }

            context.MessageFormatter.AppendArgument("LowerBound", lowerBound).AppendArgument("UpperBound", upperBound);
            return false;
        }
    }
}
