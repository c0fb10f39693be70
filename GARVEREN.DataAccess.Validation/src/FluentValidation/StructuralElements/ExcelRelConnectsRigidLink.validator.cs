/*
 * Validates a rigid link relation: its nodes must be neither null nor empty, a default hinge
 * position is supplied, and constraint type and values are checked with the same UnitsNet quantity
 * types as the rigid cross validator.
 */
using UnitsNet;
using FluentValidation;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    internal sealed class ExcelRelConnectsRigidLinkValidator : ExcelBaseValidator<ExcelRelConnectsRigidLink>
    {
        public ExcelRelConnectsRigidLinkValidator(IExcelEnumToStringMapper enumMapper)
        {
            RuleFor(instance => instance.Nodes).NotEmpty();
            // The supplied action writes ExcelHingesPosition.None into the instance itself.
            RuleFor(instance => instance.HingesPosition).HasDefaultValue(instance => instance.HingesPosition = ExcelHingesPosition.None);
            this.ValidateConstraintType<ExcelRelConnectsRigidLink, ForcePerLength?, RotationalStiffness?>(enumMapper);
            this.ValidateConstraints<ExcelRelConnectsRigidLink, ForcePerLength?, Force?, RotationalStiffness?, Torque?>();
        }
    }
}
