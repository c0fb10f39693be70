/*
 * Declares the FluentValidation rules for one 2D internal-force result row read from Excel. It
 * covers the row's position fields and the load case or combination it belongs to. It also checks
 * an optional combination key and the eight force components, each of which must be present. The
 * enum mapper is only passed on to the EnumIsAllowed checks.
 */
using FluentValidation;
using FluentValidation.Resources;
using FluentValidation.Results;
using FluentValidation.Validators;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Results;
using System;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Results
{
    internal sealed class ExcelResultInternalForce2DValidator
        : AbstractValidator<ExcelResultInternalForce2D>
    {
        public ExcelResultInternalForce2DValidator(IExcelEnumToStringMapper enumMapper)
        {
            this.RuleFor(instance => instance.ResultOn)
                .EnumIsAllowed(new[] {ExcelResultOn.Unknown}, enumMapper);

            // Member2D is required only when ResultOn is Unknown;
            // ApplyConditionTo.CurrentValidator limits that condition to NotEmpty alone.
            this.RuleFor(instance => instance.Member2D)
                .NotEmpty()
                .When(instance => instance.ResultOn == ExcelResultOn.Unknown, ApplyConditionTo.CurrentValidator);
            // NotNull rejects a missing edge, and GreaterThanOrEqualTo(1) then requires a value of
            // 1 or more, so 0 fails.
            this.RuleFor(instance => instance.Edge).NotNull()
                .GreaterThanOrEqualTo(1);

            this.RuleFor(instance => instance.ResultFor)
                .EnumIsAllowed(new[] {ExcelResultFor.LoadCase,ExcelResultFor.LoadCombination}, enumMapper);

            // The When condition covers only NotEmpty, so PerformsActionWhen sits outside it; it
            // gets a predicate and an action that sets LoadCase to null when ResultFor is not
            // LoadCase. NotEmpty then demands a name only for load case results.
            this.RuleFor(instance => instance.LoadCase)
                .PerformsActionWhen(
                    instance => instance.ResultFor != ExcelResultFor.LoadCase,
                    instance => instance.LoadCase = null)
                .NotEmpty()
                .When(instance => instance.ResultFor == ExcelResultFor.LoadCase, ApplyConditionTo.CurrentValidator);
            
            // Mirrors the LoadCase rule, with the roles of case and combination swapped.
            this.RuleFor(instance => instance.LoadCombination)
                .PerformsActionWhen(
                    instance => instance.ResultFor != ExcelResultFor.LoadCombination,
                    instance => instance.LoadCombination = null)
                .NotEmpty()
                .When(instance => instance.ResultFor == ExcelResultFor.LoadCombination, ApplyConditionTo.CurrentValidator);

            // The key format is checked in ResultValidationExtensions, and a blank key is accepted
            // there.
            this.RuleFor(instance => instance.CombinationKey)
                .HasValidCombinationKey();
            this.RuleFor(instance => instance.Section).NotNull();
            // Like Edge, the index must be present and at least 1.
            this.RuleFor(instance => instance.Index).NotNull()
                .GreaterThanOrEqualTo(1);
            this.RuleFor(instance => instance.Mx).NotNull();
            this.RuleFor(instance => instance.My).NotNull();
            this.RuleFor(instance => instance.Mxy).NotNull();
            this.RuleFor(instance => instance.Vx).NotNull();
            this.RuleFor(instance => instance.Vy).NotNull();
            this.RuleFor(instance => instance.Nx).NotNull();
            this.RuleFor(instance => instance.Ny).NotNull();
            this.RuleFor(instance => instance.Nxy).NotNull();
        }
    }
}
