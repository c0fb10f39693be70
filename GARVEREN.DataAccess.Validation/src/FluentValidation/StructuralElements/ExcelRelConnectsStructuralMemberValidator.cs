/*
 * Validates a structural-member connection row: the member reference must be non-empty and the
 * position must be a defined enum value. Constraint-type and constraint rules follow, typed with
 * force-per-length and rotational-stiffness quantities.
 */
using UnitsNet;
using FluentValidation;

using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    internal sealed class ExcelRelConnectsStructuralMemberValidator : ExcelBaseValidator<ExcelRelConnectsStructuralMember>
    {
        public ExcelRelConnectsStructuralMemberValidator(IExcelEnumToStringMapper enumMapper)
        {
            RuleFor(instance => instance.Member)
                .NotEmpty();

            RuleFor(instance => instance.Position)
                .IsInEnum()
                .HasDefaultValue(instance => instance.Position = ExcelPosition.End);

            this.ValidateConstraintType<ExcelRelConnectsStructuralMember, ForcePerLength?, RotationalStiffness?>(enumMapper);
            this.ValidateConstraints<ExcelRelConnectsStructuralMember, ForcePerLength?, RotationalStiffness?>();
        }
    }
}
