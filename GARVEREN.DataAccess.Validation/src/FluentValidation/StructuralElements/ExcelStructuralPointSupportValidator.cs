/*
 * Checks and normalizes a spreadsheet point-support record against the source version read from
 * the validation context. Before any rule runs, PreValidate sets the boundary condition to InNode
 * for sources older than 2.2.0, so the rules below see that value. The rules then require the node
 * for in-node supports, and require the member, coordinate system, origin, coordinate definition
 * and X position for on-beam supports. Fields that the boundary condition does not call for are
 * reset. Constraint type and constraint values are checked last through shared helpers.
 */
using System;
using FluentValidation;
using FluentValidation.Results;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    /// <summary>
    /// Defines a <see cref="AbstractValidator{T}" /> for the
    /// <see cref="ExcelStructuralPointSupport" /> type.
    /// </summary>
    internal sealed class ExcelStructuralPointSupportValidator :
        ExcelBaseValidator<ExcelStructuralPointSupport>
    {
        /// <summary>
        /// Runs before the rules and changes the instance itself, so every rule below reads the
        /// adjusted boundary condition.
        /// </summary>
        protected override bool PreValidate(
            ValidationContext<ExcelStructuralPointSupport> context,
            ValidationResult result)
        {
            // Example: a source version of 2.1.0 compares less than 2.2.0, so the boundary
            // condition becomes InNode whatever the record held; a source version of 2.2.0 keeps
            // the value as read.
            if (context.GetSourceGarverenVersion() < new Version(2, 2, 0))
            {
                context.InstanceToValidate.BoundaryCondition =
                    ExcelStructuralPointSupportType.InNode;
            }

            // Returning true lets FluentValidation go on to run the rules, so this method never
            // stops validation.
            return true;
        }

        /// <summary>
        /// Initializes a validator instance.
        /// </summary>
        public ExcelStructuralPointSupportValidator(
            IExcelEnumToStringMapper enumMapper)
        {
            RuleFor(instance => instance.BoundaryCondition)
                .NotNull()
                .IsInEnum()
                .IsVersionedFrom(new Version(2, 2, 0),
                    ApplyConditionTo.AllValidators);

            // The node has conditions split by version: a not-null check bounded by 2.1.0, and
            // from 2.2.0 on a requirement for InNode supports plus clearing the node for any other
            // boundary condition.
            RuleFor(instance => instance.Node)
                .NotNull()
                .IsVersionedTo(new Version(2, 1, 0))
                .IsRequiredWhen(instance =>
                    instance.BoundaryCondition ==
                        ExcelStructuralPointSupportType.InNode)
                .IsVersionedFrom(new Version(2, 2, 0))
                .PerformsActionWhen(
                    instance => instance.BoundaryCondition !=
                        ExcelStructuralPointSupportType.InNode,
                    instance => instance.Node = null)
                .IsVersionedFrom(new Version(2, 2, 0));

            // This rule and the four after it share one pattern: the field is required for OnBeam
            // supports, and for any other boundary condition it is reset so that no stale value
            // remains.
            RuleFor(instance => instance.Member)
                .IsRequiredWhen(instance =>
                    instance.BoundaryCondition ==
                        ExcelStructuralPointSupportType.OnBeam)
                .PerformsActionWhen(
                    instance => instance.BoundaryCondition !=
                        ExcelStructuralPointSupportType.OnBeam,
                    instance => instance.Member = null)
                .IsVersionedFrom(new Version(2, 2, 0),
                    ApplyConditionTo.AllValidators);

            // Unlike the neighbouring fields, a coordinate system on a support that is not OnBeam
            // is reset to Global rather than null.
            RuleFor(instance => instance.CoordinateSystem)
                .IsInEnum()
                .IsRequiredWhen(instance =>
                    instance.BoundaryCondition ==
                        ExcelStructuralPointSupportType.OnBeam)
                .PerformsActionWhen(
                    instance => instance.BoundaryCondition !=
                        ExcelStructuralPointSupportType.OnBeam,
                    instance => instance.CoordinateSystem =
                        ExcelCoordinateSystem.Global)
                .IsVersionedFrom(new Version(2, 2, 0),
                    ApplyConditionTo.AllValidators);

            RuleFor(instance => instance.Origin)
                .IsInEnum()
                .IsRequiredWhen(instance =>
                    instance.BoundaryCondition ==
                        ExcelStructuralPointSupportType.OnBeam)
                .PerformsActionWhen(
                    instance => instance.BoundaryCondition !=
                        ExcelStructuralPointSupportType.OnBeam,
                    instance => instance.Origin = null)
                .IsVersionedFrom(new Version(2, 2, 0),
                    ApplyConditionTo.AllValidators);

            RuleFor(instance => instance.CoordinateDefinition)
                .IsInEnum()
                .IsRequiredWhen(instance =>
                    instance.BoundaryCondition ==
                        ExcelStructuralPointSupportType.OnBeam)
                .PerformsActionWhen(
                    instance => instance.BoundaryCondition !=
                        ExcelStructuralPointSupportType.OnBeam,
                    instance => instance.CoordinateDefinition = null)
                .IsVersionedFrom(new Version(2, 2, 0),
                    ApplyConditionTo.AllValidators);

            // The 0 to 1 range applies only to OnBeam supports with a Relative definition; for
            // example 0.5 passes and 1.2 fails, while absolute positions are not range-checked
            // here.
            RuleFor(instance => instance.PositionX)
                .IsRequiredWhen(instance =>
                    instance.BoundaryCondition ==
                        ExcelStructuralPointSupportType.OnBeam)
                .PerformsActionWhen(
                    instance => instance.BoundaryCondition !=
                        ExcelStructuralPointSupportType.OnBeam,
                    instance => instance.PositionX = null)
                .IsInRange(
                    instance => instance.BoundaryCondition ==
                        ExcelStructuralPointSupportType.OnBeam &&
                    instance.CoordinateDefinition ==
                        ExcelCoordinateDefinition.Relative,
                    0, 1)
                .IsVersionedFrom(new Version(2, 2, 0),
                    ApplyConditionTo.AllValidators);

            // The enum mapper goes only to the constraint-type check; both helpers use
            // force-per-length and rotational-stiffness quantity types.
            this.ValidateConstraintType<ExcelStructuralPointSupport,
                ForcePerLength?, RotationalStiffness?>(enumMapper);
            this.ValidateConstraints<ExcelStructuralPointSupport,
                ForcePerLength?, RotationalStiffness?>();
        }
    }
}
