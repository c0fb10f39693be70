/*
 * Checks and normalizes one edge connection record read from a spreadsheet, using FluentValidation
 * rules built once in the constructor. PreValidate runs first and may fill in a missing boundary
 * condition for older source versions. The rules then run in the order they are declared, so
 * values they assign, such as the coordinate definition default, are already set when later rules
 * test them. Several rules both report errors and change the instance, clearing reference fields
 * that do not match the chosen boundary condition.
 */
using System;

using FluentValidation;
using FluentValidation.Results;

using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;

using UnitsNet;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    /// <summary>
    ///     This class validates an <see cref="ExcelStructuralEdgeConnection" />.
    /// </summary>
    internal sealed class ExcelStructuralEdgeConnectionValidator : ExcelBaseValidator<ExcelStructuralEdgeConnection>
    {
        /// <inheritdoc />
        protected override bool PreValidate(ValidationContext<ExcelStructuralEdgeConnection> context, ValidationResult result)
        {
            // Set BoundaryCondition to Fixed for versions before 2.0.0
            Version sourceGarverenVersion = context.GetSourceGarverenVersion();

            // Only sources older than 2.0.0 get the fallback: a 1.1.0 file with no boundary
            // condition becomes OnEdge, while a 2.0.0 file with none keeps null and is reported by
            // the NotNull rule.
            if (sourceGarverenVersion < new Version(2, 0, 0) && context.InstanceToValidate.BoundaryCondition == null)
            {
                context.InstanceToValidate.BoundaryCondition = ExcelStructuralEdgeConnectionType.OnEdge;
            }

            // Returning true lets FluentValidation go on to the rules; false would stop validation
            // here.
            return true;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ExcelStructuralEdgeConnectionValidator" /> class.
        /// </summary>
        public ExcelStructuralEdgeConnectionValidator(IExcelEnumToStringMapper enumMapper)
        {
            // These three values are the set passed to EnumIsAllowed, with enumMapper used for the
            // spreadsheet text of each value.
            ExcelStructuralEdgeConnectionType[] enums =
            {
                ExcelStructuralEdgeConnectionType.OnEdge, ExcelStructuralEdgeConnectionType.OnSubregionEdge, ExcelStructuralEdgeConnectionType.OnOpeningEdge
            };

            RuleFor(instance => instance.BoundaryCondition)
                .NotNull()
                .IsVersionedFrom(new Version(2, 0, 0))
                .EnumIsAllowed(enums, enumMapper)
                .IsVersioned(new Version(2, 0, 0), new Version(2, 1, 0));

            // Member2D is cleared whenever the boundary condition is anything other than OnEdge,
            // so a row set to OnSubregionEdge ends with Member2D null even if a value was given.
            RuleFor(instance => instance.Member2D)
                .NotEmpty()
                .IsVersionedTo(new Version(1, 1, 0))
                .IsRequiredWhen(instance => instance.BoundaryCondition == ExcelStructuralEdgeConnectionType.OnEdge)
                .IsVersionedFrom(new Version(2, 0, 0))
                .PerformsActionWhen(instance => instance.BoundaryCondition != ExcelStructuralEdgeConnectionType.OnEdge, instance => instance.Member2D = null)
                .IsVersionedFrom(new Version(2, 0, 0));

            // The version check is given ApplyConditionTo.AllValidators, FluentValidation's
            // setting for covering every earlier step in the chain rather than only the one just
            // before it.
            RuleFor(instance => instance.Member2DRegion)
                .IsRequiredWhen(instance => instance.BoundaryCondition == ExcelStructuralEdgeConnectionType.OnSubregionEdge)
                .PerformsActionWhen(instance => instance.BoundaryCondition != ExcelStructuralEdgeConnectionType.OnSubregionEdge,
                    instance => instance.Member2DRegion = null)
                .IsVersionedFrom(new Version(2, 0, 0), ApplyConditionTo.AllValidators);

            RuleFor(instance => instance.Member2DOpening)
                .IsRequiredWhen(instance => instance.BoundaryCondition == ExcelStructuralEdgeConnectionType.OnOpeningEdge)
                .PerformsActionWhen(instance => instance.BoundaryCondition != ExcelStructuralEdgeConnectionType.OnOpeningEdge,
                    instance => instance.Member2DOpening = null)
                .IsVersionedFrom(new Version(2, 0, 0), ApplyConditionTo.AllValidators);

            // InternalEdge follows the same pattern but is tied to 2.2.0 instead of 2.0.0.
            RuleFor(instance => instance.InternalEdge)
                .IsRequiredWhen(instance => instance.BoundaryCondition == ExcelStructuralEdgeConnectionType.OnInternalEdge)
                .PerformsActionWhen(instance => instance.BoundaryCondition != ExcelStructuralEdgeConnectionType.OnInternalEdge,
                    instance => instance.InternalEdge = null)
                .IsVersionedFrom(new Version(2, 2, 0), ApplyConditionTo.AllValidators);

            // When applies by default to both NotNull and GreaterThanOrEqualTo(1), so an edge of 0
            // fails for OnEdge, while for OnInternalEdge the edge is not checked and is cleared to
            // null.
            RuleFor(instance => instance.Edge)
                .NotNull()
                .GreaterThanOrEqualTo(1)
                .When(instance => instance.BoundaryCondition != ExcelStructuralEdgeConnectionType.OnInternalEdge)
                .PerformsActionWhen(instance => instance.BoundaryCondition == ExcelStructuralEdgeConnectionType.OnInternalEdge, instance => instance.Edge = null);

            // Missing coordinate settings are filled here, before the StartPoint and EndPoint
            // rules read CoordinateDefinition.
            RuleFor(instance => instance.CoordinateSystem)
                .HasDefaultValue(instance => instance.CoordinateSystem = ExcelCoordinateSystem.Local);

            RuleFor(instance => instance.CoordinateDefinition)
                .HasDefaultValue(instance => instance.CoordinateDefinition = ExcelCoordinateDefinition.Relative);

            RuleFor(instance => instance.Origin)
                .HasDefaultValue(instance => instance.Origin = ExcelOrigin.FromStart);

            // For a relative definition with no points given, start becomes 0 and end becomes 1,
            // and both must lie between 0 and 1. An absolute definition gets no default and needs
            // an explicit value.
            RuleFor(instance => instance.StartPoint)
                .HasDefaultValueWhen(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative,
                    instance => instance.StartPoint = 0d)
                .IsRequiredWhen(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Absolute)
                .IsInRange(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative,
                    0d, 1d)
                .HasDifferentPositionThan(instance => instance.EndPoint);

            RuleFor(instance => instance.EndPoint)
                .HasDefaultValueWhen(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative,
                    instance => instance.EndPoint = 1d)
                .IsRequiredWhen(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Absolute)
                .IsInRange(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative,
                    0d, 1d)
                .HasDifferentPositionThan(instance => instance.StartPoint);

            // Constraint checks are shared helpers, typed here with the UnitsNet quantities
            // Pressure and RotationalStiffnessPerLength.
            this.ValidateConstraintType<ExcelStructuralEdgeConnection, Pressure?, RotationalStiffnessPerLength?>(enumMapper);

            this.ValidateConstraints<ExcelStructuralEdgeConnection, Pressure?, RotationalStiffnessPerLength?>();
        }
    }
}
