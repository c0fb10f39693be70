/*
 * Validates a free point action from Excel. Type, Direction and CoordinateSystem default to
 * Standard, Z and Global, and the shared direction vector rules are added at the end.
 */
using FluentValidation;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    internal sealed class ExcelStructuralPointActionFreeValidator : ExcelBaseValidator<ExcelStructuralPointActionFree>
    {
        public ExcelStructuralPointActionFreeValidator()
        {
            RuleFor(instance => instance.Type).HasDefaultValue(instance => instance.Type = ExcelActionLoadType.Standard);
            RuleFor(instance => instance.Direction).IsInEnum().HasDefaultValue(instance => instance.Direction = ExcelActionDirection.Z);
            // LoadCase has no default, so an empty value fails validation instead of being filled
            // in.
            RuleFor(instance => instance.LoadCase).NotEmpty();
            RuleFor(instance => instance.CoordinateSystem).IsInEnum().HasDefaultValue(instance => instance.CoordinateSystem = ExcelCoordinateSystem.Global);

            this.ValidateDirectionVector();
        }
    }
}
