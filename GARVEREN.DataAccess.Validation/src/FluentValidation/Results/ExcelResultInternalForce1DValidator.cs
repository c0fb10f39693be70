/*
 * Checks one row of one-dimensional internal force results read from Excel, using FluentValidation
 * rules built in the constructor. ResultOn and ResultFor are limited to two allowed values each,
 * and each choice decides which of a pair of fields is required and which is nulled. Index must be
 * at least 1, and the section and force values must all be present.
 */
using System;
using FluentValidation;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Results;
using GARVEREN.DataAccess.Validation.FluentValidation.Results;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Results
{
    internal sealed class ExcelResultInternalForce1DValidator : AbstractValidator<ExcelResultInternalForce1D>
    {
        /// <summary>
        /// The mapper is handed to both EnumIsAllowed rules.
        /// </summary>
        public ExcelResultInternalForce1DValidator(IExcelEnumToStringMapper enumMapper)
        {
            RuleFor(instance => instance.ResultOn)
                .EnumIsAllowed(new ExcelResultOn[] { ExcelResultOn.OnRib, ExcelResultOn.OnBeam }, enumMapper);

            // ApplyConditionTo.CurrentValidator scopes the When to NotEmpty only, so the nulling
            // action is not gated by it. For example, a row with ResultOn set to OnRib gets its
            // Member nulled and does not need one.
            RuleFor(instance => instance.Member)
                .PerformsActionWhen(instance => instance.ResultOn != ExcelResultOn.OnBeam,
                    instance => instance.Member = null)
                .NotEmpty()
                .When(instance => instance.ResultOn == ExcelResultOn.OnBeam, ApplyConditionTo.CurrentValidator);

            // This mirrors the Member rule: MemberRib is required only for OnRib and is nulled for
            // any other value.
            RuleFor(instance => instance.MemberRib)
                .PerformsActionWhen(instance => instance.ResultOn != ExcelResultOn.OnRib,
                    instance => instance.MemberRib = null)
                .NotEmpty()
                .When(instance => instance.ResultOn == ExcelResultOn.OnRib, ApplyConditionTo.CurrentValidator);

            RuleFor(instance => instance.ResultFor)
                .EnumIsAllowed(new ExcelResultFor[] { ExcelResultFor.LoadCase, ExcelResultFor.LoadCombination },
                    enumMapper);

            // LoadCase and LoadCombination follow the same pattern. For example, ResultFor set to
            // LoadCombination nulls LoadCase and requires LoadCombination.
            RuleFor(instance => instance.LoadCase)
                .PerformsActionWhen(instance => instance.ResultFor != ExcelResultFor.LoadCase,
                    instance => instance.LoadCase = null)
                .NotEmpty()
                .When(instance => instance.ResultFor == ExcelResultFor.LoadCase, ApplyConditionTo.CurrentValidator);

            RuleFor(instance => instance.LoadCombination)
                .PerformsActionWhen(instance => instance.ResultFor != ExcelResultFor.LoadCombination,
                    instance => instance.LoadCombination = null)
                .NotEmpty()
                .When(instance => instance.ResultFor == ExcelResultFor.LoadCombination,
                    ApplyConditionTo.CurrentValidator);

            RuleFor(instance => instance.CombinationKey)
                .HasValidCombinationKey();

            // A missing Index fails, and so does 0 or any negative value.
            RuleFor(instance => instance.Index)
                .NotNull()
                .GreaterThanOrEqualTo(1);
           

            // These fields are only checked for presence, with no range limits.
            RuleFor(instance => instance.Section)
                .NotNull();

            RuleFor(instance => instance.N)
                .NotNull();

            RuleFor(instance => instance.Vy)
                .NotNull();

            RuleFor(instance => instance.Vz)
                .NotNull();

            RuleFor(instance => instance.Mx)
                .NotNull();

            RuleFor(instance => instance.My)
                .NotNull();

            RuleFor(instance => instance.Mz)
                .NotNull();
        }
    }
}
