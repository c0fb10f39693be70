/*
 * Validates one structural load combination read from Excel, declaring every rule in the
 * constructor with FluentValidation and the project's own extension methods. The rules check the
 * category and national standard, limit the combination type to linear or envelope, and check the
 * load case names against the parallel load factor and multiplier arrays by position. Some rules
 * take an action that assigns null to a property when it does not fit the category, so validation
 * can change the instance.
 */
#region Usings

using System;
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using FluentValidation.Validators;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using static GARVEREN.DataAccess.Models.Enums.ExcelLoadCaseCombinationCategory;

#endregion

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    internal sealed class ExcelStructuralLoadCombinationValidator :
        ExcelBaseValidator<ExcelStructuralLoadCombination>
    {
        public ExcelStructuralLoadCombinationValidator(IExcelEnumToStringMapper enumMapper)
        {
            // IsInEnum lets a null value pass, so NotNull is the check that reports a missing
            // category.
            this.RuleFor(instance => instance.Category)
                .IsInEnum()
                .NotNull();

            // A national standard is required only for the According National Standard category;
            // for any other category, the action passed here assigns null to it.
            this.RuleFor(instance => instance.NationalStandard)
                .IsInEnum()
                .IsRequiredWhen(instance => instance.Category == AccordingNationalStandard)
                .PerformsActionWhen(
                    instance => instance.Category != AccordingNationalStandard,
                    instance => instance.NationalStandard = null);

            // The When, severity and message directly after Null apply only to that check, so a
            // type given with a category outside categoriesWhichMayHaveTypeValue is reported as a
            // warning, not an error.
            this.RuleFor(instance => instance.Type)
                .IsInEnum()
                .EnumIsAllowed(new[]
                {
                    ExcelLoadCaseCombinationType.Linear,
                    ExcelLoadCaseCombinationType.Envelope
                }, enumMapper)
                .IsVersionedTo(new Version("2.1.0"))
                .Null()
                .When(instance => !categoriesWhichMayHaveTypeValue.Contains(instance?.Category),
                    ApplyConditionTo.CurrentValidator)
                .WithSeverity(Severity.Warning)
                .WithMessage(
                    "'{PropertyName}' should be empty when 'Category' is neither 'ULS (Ultimate Limit State)', 'SLS (Serviceability Limit State)' or 'Not defined'")
                .IsVersionedFrom(new Version("2.2.0"))
                .PerformsActionWhen(
                    instance => !categoriesWhichMayHaveTypeValue.Contains(instance.Category),
                    instance => instance.Type = null)
                .IsVersionedFrom(new Version("2.2.0"));

            // NotEmpty reports a null or empty array, while the custom check below runs only when
            // the array is not null.
            this.RuleFor(instance => instance.LoadCases)
                .NotEmpty().WithMessage("At least 1 load case must be used")
                .Custom((loadcases, context) =>
                {
                    var instance = context.InstanceToValidate;

                    // An array of only blank names, such as ["", " "], gives one failure, and the
                    // per-position and duplicate checks are skipped.
                    if (loadcases.All(string.IsNullOrWhiteSpace))
                    {
                        context.AddFailure(new ValidationFailure("LoadCases",
                            "At least 1 load case must be used")
                        {
                            ErrorCode = "NotEmptyValidator"
                        });

                        return;
                    }

                    for (var i = 0; i < loadcases.Length; i++)
                    {
                        // A blank name is an error only when a factor or multiplier exists at the
                        // same index, which is also checked against each array's length. With
                        // names ["G", "", "Q"] and factors [1.35, null, 1.5] nothing is reported,
                        // but factors [1.35, 1.0, 1.5] give "Load case name 2 is required", using
                        // a 1-based position.
                        if (string.IsNullOrWhiteSpace(loadcases[i]) &&
                            ((instance.LoadFactors != null && i < instance.LoadFactors.Length &&
                              instance.LoadFactors[i].HasValue)
                             ||
                             (instance.LoadMultipliers != null && i < instance.LoadMultipliers.Length &&
                              instance.LoadMultipliers[i].HasValue)))
                        {
                            context.AddFailure(new ValidationFailure("LoadCases",
                                $"Load case name {i + 1} is required.")
                            {
                                ErrorCode = "NotEmptyValidator"
                            });
                        }
                    }

                    // Names are grouped by exact string, so the match is case-sensitive and
                    // untrimmed, and blank names are not counted. With names ["G", "Q", "G"], one
                    // failure is reported for 'G'.
                    var duplicates = loadcases
                        .GroupBy(name => name)
                        .Where(group => group.Count() > 1 &&
                                        !string.IsNullOrWhiteSpace(group.Key))
                        .ToArray();

                    if (duplicates.Any())
                    {
                        foreach (var duplicatedLoadCase in duplicates)
                        {
                            context.AddFailure(new ValidationFailure("LoadCases",
                                $"Load case '{duplicatedLoadCase.Key}' is being referenced more than once in the same combination.")
                            {
                                ErrorCode = "ERR_INVALID_REF"
                            });
                        }
                    }
                })
                .When(instance => instance.LoadCases != null,
                    ApplyConditionTo.CurrentValidator);

            // Load factors are required, and their count is checked, only when the category is not
            // According National Standard.
            this.RuleFor(instance => instance.LoadFactors)
                .IsRequiredWhen(
                    instance => instance.Category != AccordingNationalStandard)
                .WithMessage("'{PropertyName}' are required when 'Category' is not 'According National Standard'")
                .Custom((factors, context) =>
                {
                    var instance = context.InstanceToValidate;
                    // When LoadCases is null, the right-hand side is null and never equals an int,
                    // so the count check fails. Three load cases with two factors also fail.
                    if (factors.Length != instance.LoadCases?.Length)
                    {
                        context.AddFailure(new ValidationFailure("LoadFactors",
                            $"There should be as many load factors as there are load cases.")
                        {
                            ErrorCode = "IncorrectVariableColumnCountValidator"
                        });

                        return;
                    }
                })
                .When(
                    instance => instance.Category != AccordingNationalStandard &&
                                instance.LoadFactors != null,
                    ApplyConditionTo.CurrentValidator);


            // Multipliers are always required, whatever the category, and must match the load case
            // count by the same comparison as the factors.
            this.RuleFor(instance => instance.LoadMultipliers)
                .NotNull()
                .Custom((multipliers, context) =>
                {
                    var instance = context.InstanceToValidate;
                    if (multipliers.Length != instance.LoadCases?.Length)
                    {
                        context.AddFailure(new ValidationFailure("LoadMultipliers",
                            $"There should be as many multipliers as there are load cases.")
                        {
                            ErrorCode = "IncorrectVariableColumnCountValidator"
                        });
                    }
                })
                .When(
                    instance => instance.LoadMultipliers != null,
                    ApplyConditionTo.CurrentValidator);
        }

        /// <summary>
        /// The element type is nullable so that Contains accepts the nullable Category compared in
        /// the Type rule.
        /// </summary>
        private readonly ExcelLoadCaseCombinationCategory?[]
            categoriesWhichMayHaveTypeValue =
            {
                UltimateLimitState,
                ServiceabilityLimitState,
                NotDefined
            };
    }
}
