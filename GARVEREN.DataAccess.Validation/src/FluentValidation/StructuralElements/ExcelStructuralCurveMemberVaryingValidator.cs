/*
 * Validates a varying curve member whose CrossSections, Spans and Alignments are parallel arrays,
 * one entry per index. CrossSections must be non-null, and every other rule is registered inside
 * the CrossSections-not-null condition, so a null CrossSections produces only that one failure.
 * Spans and Alignments each get a NotNull rule and, when present, a count check against
 * CrossSections plus per-index checks. Failures are added to the context one by one, so a single
 * member can report several problems at once.
 */
using System;
using System.Linq;
using FluentValidation;
using FluentValidation.Results;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    internal sealed class ExcelStructuralCurveMemberVaryingValidator : ExcelBaseValidator<ExcelStructuralCurveMemberVarying>
    {
        public ExcelStructuralCurveMemberVaryingValidator()
        {
            RuleFor(instance => instance.CrossSections).NotNull();
            When(
                instance => instance.CrossSections != null,
                () =>
                    {
                        RuleFor(instance => instance.CrossSections).Custom(
                            (crossSections, context) =>
                                {
                                    ExcelStructuralCurveMemberVarying instance = context.InstanceToValidate;

                                    // A zero-length array and one holding only null or blank
                                    // strings are treated alike, giving a single NotEmptyValidator
                                    // failure instead of one per index.
                                    if (crossSections.Length == 0 || crossSections.All(string.IsNullOrWhiteSpace))
                                    {
                                        context.AddFailure(
                                            new ValidationFailure("CrossSections", "At least 1 cross section must be used.") { ErrorCode = "NotEmptyValidator" });
                                    }
                                    else
                                    {
                                        for (int i = 0; i < crossSections.Length; i++)
                                        {
                                            string crossSection = crossSections[i];

                                            // A blank cross section is reported only when the same
                                            // index has both a non-null span and a non-null
                                            // alignment. If Spans or Alignments is null or too
                                            // short, the lifted comparison with a null length is
                                            // false and the index is skipped. Example: ["A", "",
                                            // "B"] with three spans and three alignments yields
                                            // "'Cross sections 2' must not be empty.", since the
                                            // message uses the 1-based index.
                                            if (string.IsNullOrWhiteSpace(crossSection)
                                                && i < instance.Spans?.Length && instance.Spans[i] != null
                                                && i < instance.Alignments?.Length && instance.Alignments[i] != null)
                                            {
                                                context.AddFailure(
                                                    new ValidationFailure("CrossSections", $"'Cross sections {i + 1}' must not be empty.") { ErrorCode = "NotEmptyValidator" });
                                            }
                                        }
                                    }
                                });
                        // Nesting under the CrossSections condition is what lets the Spans and
                        // Alignments rules below read CrossSections.Length without a null check.
                        RuleFor(instance => instance.Spans).NotNull();
                        When(
                            instance => instance.Spans != null,
                            () =>
                                {
                                    RuleFor(instance => instance.Spans).Custom(
                                        (spans, context) =>
                                            {
                                                ExcelStructuralCurveMemberVarying instance = context.InstanceToValidate;

                                                // The count check and the sum check run
                                                // independently, so one Spans array can add two
                                                // failures.
                                                if (spans.Length != instance.CrossSections.Length)
                                                {
                                                    context.AddFailure(
                                                        new ValidationFailure("Spans", "There should be as many spans as there are cross sections.") { ErrorCode = "IncorrectVariableColumnCountValidator" });
                                                }

                                                // Sum ignores null entries, so an empty or all-null
                                                // array totals 0 and fails. Example: [0.25, 0.5,
                                                // null] totals 0.75 and fails, while [0.25, 0.75]
                                                // passes when compared within
                                                // ExcelConstants.DoubleComparisonDelta of 1.
                                                if (Math.Abs(spans.Sum().GetValueOrDefault() - 1.0) > ExcelConstants.DoubleComparisonDelta)
                                                {
                                                    context.AddFailure(
                                                        new ValidationFailure("Spans", "The sum of all spans should be equal to 1.") { ErrorCode = "ERR_VALUE_NOT_ALLOWED" });
                                                }
                                            });
                                });
                        RuleFor(instance => instance.Alignments).NotNull();
                        When(
                            instance => instance.Alignments != null,
                            () =>
                                {
                                    RuleFor(instance => instance.Alignments).Custom(
                                        (alignments, context) =>
                                            {
                                                ExcelStructuralCurveMemberVarying instance = context.InstanceToValidate;

                                                if (alignments.Length != instance.CrossSections.Length)
                                                {
                                                    context.AddFailure(
                                                        new ValidationFailure("Alignments", "There should be as many alignments as there are cross sections.") { ErrorCode = "IncorrectVariableColumnCountValidator" });
                                                }

                                                // The loop walks the alignments rather than the
                                                // cross sections, so any alignments past
                                                // CrossSections.Length are caught only by the count
                                                // check above.
                                                for (int i = 0; i < alignments.Length; i++)
                                                {
                                                    var alignment = alignments[i];

                                                    // A missing alignment counts only where a non-blank
                                                    // cross section sits at the same index. The bounds
                                                    // test comes before the indexer so that a longer
                                                    // Alignments array does not read past CrossSections.
                                                    // Example: CrossSections ["A", ""] with alignments
                                                    // [null, null] reports "Alignment 1 is not valid."
                                                    // and nothing for index 2.
                                                    if (!alignment.HasValue && i < instance.CrossSections.Length && !string.IsNullOrWhiteSpace(instance.CrossSections[i]))
                                                    {
                                                        context.AddFailure(
                                                            new ValidationFailure("Alignments", $"Alignment {i + 1} is not valid.") { ErrorCode = "EnumIsDefinedValidator" });
                                                    }
                                                }
                                            });
                                });
                    });
        }
    }
}
