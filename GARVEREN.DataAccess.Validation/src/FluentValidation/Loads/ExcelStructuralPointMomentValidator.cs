/*
 * Extends the shared point-load rules for moments, whose value is a torque, by requiring a defined
 * moment direction with Mz as the fallback.
 */
using FluentValidation;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using UnitsNet;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    /// <summary>
    /// Validator object for point moment excel object.
    /// </summary>
    internal sealed class ExcelStructuralPointMomentValidator : ExcelStructuralPointLoadBaseValidator<ExcelStructuralPointMoment, Torque, ExcelMomentDirection>
    {
        public ExcelStructuralPointMomentValidator()
        {
            // Runs after every base-class rule, because the base constructor completes first.
            RuleFor(instance => instance.Direction).IsInEnum().HasDefaultValue(instance => instance.Direction = ExcelMomentDirection.Mz);
        }
    }
}
