/*
 * Checks a thermal surface action row: Value1 and Variation must be present, Variation must be a
 * defined enum member, and Member2D and LoadCase must not be empty.
 */
using FluentValidation;
using GARVEREN.DataAccess.Models.Loads;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    internal sealed class ExcelStructuralSurfaceActionThermalValidator
        : ExcelBaseValidator<ExcelStructuralSurfaceActionThermal>
    {
        public ExcelStructuralSurfaceActionThermalValidator()
        {
            RuleFor(instance => instance.Value1)
                .NotNull();

            RuleFor(instance => instance.Member2D)
                .NotEmpty();
            RuleFor(instance => instance.LoadCase)
                .NotEmpty();
            RuleFor(instance => instance.Variation)
                .NotNull().IsInEnum();
        }

    }
}
