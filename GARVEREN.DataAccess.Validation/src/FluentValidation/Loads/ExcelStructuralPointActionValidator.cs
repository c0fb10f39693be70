/*
 * Validates a point action through the point-load base validator, using Force and
 * ExcelActionDirection. Direction defaults to Z before the shared direction vector rules are
 * added.
 */
using FluentValidation;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using UnitsNet;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    internal sealed class ExcelStructuralPointActionValidator : ExcelStructuralPointLoadBaseValidator<ExcelStructuralPointAction, Force, ExcelActionDirection>
    {
        public ExcelStructuralPointActionValidator()
        {
            RuleFor(instance => instance.Direction).IsInEnum().HasDefaultValue(instance => instance.Direction = ExcelActionDirection.Z);

            this.ValidateDirectionVector();
        }
    }
}
