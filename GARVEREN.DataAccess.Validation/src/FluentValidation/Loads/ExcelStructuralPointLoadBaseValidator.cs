/*
 * Defines the shared checks for point loads read from spreadsheet rows, generic over the quantity
 * and the direction enum. The constructor registers rules for load case, coordinate system, load
 * type and force action, then rules that depend on whether the load acts in a node or on a beam.
 * Three private predicates combine ForceAction and CoordinateDefinition and feed the position and
 * spacing rules. Derived validators add their own rules after this constructor runs.
 */
using FluentValidation;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using System;
using System.Diagnostics.CodeAnalysis;
using UnitsNet;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    /// <summary>
    /// Validator object for point load excel objects. 
    /// </summary>
    /// <typeparam name="TExcelObject">The excel type.</typeparam>
    /// <typeparam name="TValue">The unitsnet quantity type.</typeparam>
    /// <typeparam name="TDirection">Direction type (either enumeration 'ExcelForceDirection' or 'ExcelMomentDirection')</typeparam>
    [SuppressMessage("Design", "S119:Generic type parameters should be named with a single uppercase letter or following the PascalCase convention", Justification = "<Pending>")]
    internal abstract class ExcelStructuralPointLoadBaseValidator<TExcelObject, TValue, TDirection> : ExcelBaseValidator<TExcelObject>
        where TExcelObject : ExcelStructuralPointLoadBase<TValue, TDirection>
        where TValue : struct, IQuantity
        where TDirection : struct, Enum
    {
        /// <summary>
        /// Rules run in the order they are added here, so PositionX and DeltaX are checked after the
        /// defaults for Origin, CoordinateDefinition and Repeat are filled in.
        /// </summary>
        protected ExcelStructuralPointLoadBaseValidator()
        {
            RuleFor(instance => instance.LoadCase).NotEmpty();

            RuleFor(instance => instance.CoordinateSystem).IsInEnum().HasDefaultValue(instance => instance.CoordinateSystem = ExcelCoordinateSystem.Global);

            RuleFor(instance => instance.Type).HasDefaultValue(instance => instance.Type = ExcelActionLoadType.Standard);

            // The rules below compare ForceAction with InNode or OnBeam, so a load matching
            // neither gets none of the node or beam rules.
            RuleFor(instance => instance.ForceAction).NotNull().IsInEnum();

            // The reference demanded is chosen by ForceAction: a node for InNode, a member for
            // OnBeam.
            RuleFor(instance => instance.ReferenceNode).IsRequiredWhen(instance => instance.ForceAction == ExcelPointForceAction.InNode);

            RuleFor(instance => instance.ReferenceMember).IsRequiredWhen(instance => instance.ForceAction == ExcelPointForceAction.OnBeam);

            // Origin, CoordinateDefinition and Repeat receive fallbacks only for beam loads, while
            // the enum check on Origin applies whatever the force action.
            RuleFor(instance => instance.Origin).IsInEnum().HasDefaultValueWhen(instance => instance.ForceAction == ExcelPointForceAction.OnBeam, instance => instance.Origin = ExcelOrigin.FromStart);

            RuleFor(instance => instance.CoordinateDefinition).IsInEnum().HasDefaultValueWhen(instance => instance.ForceAction == ExcelPointForceAction.OnBeam, instance => instance.CoordinateDefinition = ExcelCoordinateDefinition.Relative);

            RuleFor(instance => instance.Repeat).HasDefaultValueWhen(instance => instance.ForceAction == ExcelPointForceAction.OnBeam, instance => instance.Repeat = 1);

            // An absolute beam position must be given; a relative one must lie in 0 to 1 and falls
            // back to 0.5, so 0.25 passes and 1.5 fails.
            RuleFor(instance => instance.PositionX).IsRequiredWhen(IsOnBeamAndAbsoluteCondition).IsInRange(IsRelativeCoordinateDefinitionCondition, 0d, 1d)
                .HasDefaultValueWhen(IsOnBeamAndRelativeCondition, instance => instance.PositionX = 0.5);

            // DeltaX rules are registered only inside this When, so with Repeat at 1, the beam
            // fallback, spacing is never checked or defaulted.
            When(instance => instance.Repeat > 1 && instance.ForceAction == ExcelPointForceAction.OnBeam, () =>
            {
                RuleFor(instance => instance.DeltaX).IsRequiredWhen(IsOnBeamAndAbsoluteCondition).IsInRange(IsRelativeCoordinateDefinitionCondition, 0d, 1d)
                .HasDefaultValueWhen(IsOnBeamAndRelativeCondition, instance => instance.DeltaX = 0.5);
            });
        }

        private bool IsOnBeamAndAbsoluteCondition(TExcelObject instance) => instance.ForceAction == ExcelPointForceAction.OnBeam && instance.CoordinateDefinition == ExcelCoordinateDefinition.Absolute;

        private bool IsOnBeamAndRelativeCondition(TExcelObject instance) => instance.ForceAction == ExcelPointForceAction.OnBeam && instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative;

        /// <summary>
        /// Unlike the two predicates above, this ignores ForceAction, so relative in-node loads are
        /// still range-checked.
        /// </summary>
        private bool IsRelativeCoordinateDefinitionCondition(TExcelObject instance) => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative;
    }
}
