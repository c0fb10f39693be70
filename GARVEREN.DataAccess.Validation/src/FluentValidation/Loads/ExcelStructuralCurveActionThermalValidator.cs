/*
 * Validates a curve thermal load read from Excel by checking its enum fields, load case and start
 * and end points. ForceAction decides which member field is in play, and Variation decides which
 * temperature fields are. Each of those fields has a required-when predicate and an action lambda
 * that sets it to null under the opposite predicate. All rules are declared in the constructor.
 * The enum mapper is passed only to the allowed-values check on ForceAction.
 */
using FluentValidation;

using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    /// <summary>
    ///     Validator for <see cref="ExcelStructuralCurveActionThermal" />.
    /// </summary>
    internal sealed class ExcelStructuralCurveActionThermalValidator : ExcelBaseValidator<ExcelStructuralCurveActionThermal>
    {
        public ExcelStructuralCurveActionThermalValidator(IExcelEnumToStringMapper enumMapper)
        {
            // IsInEnum would accept any defined value, so only OnBeam and OnRib are then listed as
            // allowed.
            RuleFor(instance => instance.ForceAction)
                .NotNull()
                .IsInEnum()
                .EnumIsAllowed(new[]
                {
                    ExcelCurveForceAction.OnBeam,
                    ExcelCurveForceAction.OnRib
                }, enumMapper);

            RuleFor(instance => instance.Variation)
                .NotNull()
                .IsInEnum();

            // The two predicates are exact complements, so for any Variation exactly one of them
            // applies to DeltaT: required when Constant, paired with the null action otherwise.
            RuleFor(instance => instance.DeltaT)
                .IsRequiredWhen(instance => instance.Variation == ExcelTemperatureVariation.Constant)
                .PerformsActionWhen(instance => instance.Variation != ExcelTemperatureVariation.Constant, instance => { instance.DeltaT = null; });

            // TempL, TempR, TempT and TempB share the same Linear predicate, so a Linear load
            // needs all four, while DeltaT is paired with the null action.
            RuleFor(instance => instance.TempL)
                .IsRequiredWhen(instance => instance.Variation == ExcelTemperatureVariation.Linear)
                .PerformsActionWhen(instance => instance.Variation != ExcelTemperatureVariation.Linear, instance => { instance.TempL = null; });

            RuleFor(instance => instance.TempR)
                .IsRequiredWhen(instance => instance.Variation == ExcelTemperatureVariation.Linear)
                .PerformsActionWhen(instance => instance.Variation != ExcelTemperatureVariation.Linear, instance => { instance.TempR = null; });

            RuleFor(instance => instance.TempT)
                .IsRequiredWhen(instance => instance.Variation == ExcelTemperatureVariation.Linear)
                .PerformsActionWhen(instance => instance.Variation != ExcelTemperatureVariation.Linear, instance => { instance.TempT = null; });

            RuleFor(instance => instance.TempB)
                .IsRequiredWhen(instance => instance.Variation == ExcelTemperatureVariation.Linear)
                .PerformsActionWhen(instance => instance.Variation != ExcelTemperatureVariation.Linear, instance => { instance.TempB = null; });

            // Member and MemberRib follow ForceAction in the same way: OnBeam needs Member and
            // gives MemberRib the null action, and OnRib does the reverse.
            RuleFor(instance => instance.Member)
                .IsRequiredWhen(instance => instance.ForceAction == ExcelCurveForceAction.OnBeam)
                .PerformsActionWhen(instance => instance.ForceAction != ExcelCurveForceAction.OnBeam, instance => { instance.Member = null; });

            RuleFor(instance => instance.MemberRib)
                .IsRequiredWhen(instance => instance.ForceAction == ExcelCurveForceAction.OnRib)
                .PerformsActionWhen(instance => instance.ForceAction != ExcelCurveForceAction.OnRib, instance => { instance.MemberRib = null; });

            RuleFor(instance => instance.LoadCase).NotEmpty();

            RuleFor(instance => instance.CoordinateDefinition)
                .NotNull()
                .IsInEnum();

            RuleFor(instance => instance.Origin)
                .NotNull()
                .IsInEnum();

            // The predicate limits the 0 to 1 bounds to Relative coordinates, for example 0.25 and
            // 0.75 as fractions along the curve; this call sets no bounds for other definitions.
            RuleFor(instance => instance.StartPoint)
               .NotNull()
               .IsInRange(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative, 0, 1)
               .HasDifferentPositionThan(instance => instance.EndPoint);

            // This repeats the start point's rules with the comparison reversed, so the position
            // check is declared from both sides.
            RuleFor(instance => instance.EndPoint)
               .NotNull()
               .IsInRange(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative, 0, 1)
               .HasDifferentPositionThan(instance => instance.StartPoint);
        }
    }
}
