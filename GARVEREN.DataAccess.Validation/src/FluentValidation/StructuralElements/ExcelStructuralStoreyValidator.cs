using FluentValidation;
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    /// <summary>
    /// Validates the <see cref="ExcelStructuralStorey"/> instance.
    /// </summary>
    /// <seealso cref="AbstractValidator{T}"/>
    internal sealed class ExcelStructuralStoreyValidator : ExcelBaseValidator<ExcelStructuralStorey>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralStoreyValidator"/> class.
        /// </summary>
        public ExcelStructuralStoreyValidator()
        {
            // Only the height level is required here; a null value fails validation, while any
            // number, including zero or a negative level, passes this rule.
            RuleFor(instance => instance.HeightLevel)
                .NotNull();
        }
    }
}
