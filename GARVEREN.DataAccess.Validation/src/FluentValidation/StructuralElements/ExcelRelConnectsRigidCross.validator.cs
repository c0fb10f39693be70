/*
 * Validates a rigid cross relation: it must list exactly two members, and its constraint type and
 * constraint values are checked through shared extensions typed with UnitsNet force, stiffness and
 * torque quantities.
 */
using UnitsNet;
using FluentValidation;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    internal sealed class ExcelRelConnectsRigidCrossValidator : ExcelBaseValidator<ExcelRelConnectsRigidCross>
    {
        public ExcelRelConnectsRigidCrossValidator(IExcelEnumToStringMapper enumMapper)
        {
            RuleFor(instance => instance.Members).NotNull();
            // The length rule runs only when Members is set, so a null list yields the NotNull
            // failure alone.
            When(instance => instance.Members is not null, () =>
            {
                RuleFor(instance => instance.Members).Must(instance => instance.Length == MembersCount);
            });
            this.ValidateConstraintType<ExcelRelConnectsRigidCross, ForcePerLength?, RotationalStiffness?>(enumMapper);
            this.ValidateConstraints<ExcelRelConnectsRigidCross, ForcePerLength?, Force?, RotationalStiffness?, Torque?>();
        }

        private const int MembersCount = 2;
    }
}
