/*
 * Checks one spreadsheet cross-section row and normalizes it in place, with the section type
 * steering almost every other rule. The constructor builds one rule chain per property, in
 * declaration order. Each step in a chain tests a predicate on the row and either reports a
 * failure or writes a default or cleared value back, so the row after validation can differ from
 * the one read. Each version-gated step applies only to the step just before it and splits
 * behavior between files up to 1.0.6 and from 1.0.7. As a result, the same row can pass in an
 * older file and fail in a newer one.
 */
using System;
using FluentValidation;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Libraries;
using UnitsNet;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Libraries
{
    /// <summary>
    /// Validates and normalizes one cross-section row; several rules also write back defaults or
    /// clear fields, so the row is mutated during validation.
    /// </summary>
    internal sealed class ExcelStructuralCrossSectionValidator : ExcelBaseValidator<ExcelStructuralCrossSection>
    {
        /// <summary>
        /// The mapper is used only by the two allowed-list checks on Shape. Take a Parametric row:
        /// Shape must come from the parametric list, and Parameters and Shape get 300 mm by 500 mm
        /// and Rectangle up to 1.0.6 but are required from 1.0.7. FormCode and DescriptionId are
        /// reset to default and Profile is set to null. A General row has Parameters set to null,
        /// Shape, FormCode and DescriptionId reset, and Profile required. Manufactured and
        /// Combination rows keep FormCode in 0 to 23 and DescriptionId in 0 to 118, defaulting both
        /// to 0.
        /// </summary>
        public ExcelStructuralCrossSectionValidator(IExcelEnumToStringMapper enumMapper)
        {
            // This rule has no type condition, so every row needs a material. FluentValidation's
            // NotEmpty rejects null and the type's default value, and for a string it also rejects
            // empty or whitespace-only text.
            RuleFor(crossSection => crossSection.Material)
                .NotEmpty();
            // Every later predicate compares this value, and a null type matches none of the ==
            // tests. A row missing its type is therefore reported here and is otherwise left
            // unchanged, except that Profile is still required, because null != Parametric is
            // true. Each RuleFor chain runs on its own, so this failure does not stop the later
            // chains from running.
            RuleFor(crossSection => crossSection.CrossSectionType)
                .NotNull()
                .WithNameFromConfiguration();
            // Up to 1.0.6 a Parametric row without parameters gets 300 mm by 500 mm; from 1.0.7 it
            // must supply them. Default and Depth rows always have parameters cleared to null.
            RuleFor(crossSection => crossSection.Parameters)
                .HasDefaultValueWhen(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Parametric,
                    instance => instance.Parameters = new[]
                    {
                        Length.FromMillimeters(300),
                        Length.FromMillimeters(500)
                    })
                .IsVersionedTo(new Version(1, 0, 6), ApplyConditionTo.CurrentValidator)
                .PerformsActionWhen(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Manufactured ||
                                instance.CrossSectionType == ExcelCrossSectionType.General,
                    instance => instance.Parameters = null)
                .IsRequiredWhen(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Combination ||
                                instance.CrossSectionType == ExcelCrossSectionType.Compound)
                .WithMessage("'{PropertyName}' is required when 'Type' is 'Combination' or 'Compound'")
                .IsVersionedTo(new Version(1, 0, 6), ApplyConditionTo.CurrentValidator)
                .IsRequiredWhen(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Combination ||
                                instance.CrossSectionType == ExcelCrossSectionType.Compound ||
                                instance.CrossSectionType == ExcelCrossSectionType.Parametric)
                .WithMessage("'{PropertyName}' is required when 'Type' is 'Combination', 'Compound' or 'Parametric'")
                .IsVersionedFrom(new Version(1, 0, 7), ApplyConditionTo.CurrentValidator)
                .WithNameFromConfiguration();
            // Parametric and Compound rows may only use their own allowed profile libraries, and
            // each list is checked separately by section type.
            RuleFor(crossSection => crossSection.Shape)
                .EnumIsAllowed(
                    crossSection =>
                        crossSection.CrossSectionType == ExcelCrossSectionType.Parametric,
                    ExcelStructuralCrossSection.AllowedProfileLibrariesForParametricCrossSections,
                    enumMapper)
                .EnumIsAllowed(
                    crossSection =>
                        crossSection.CrossSectionType == ExcelCrossSectionType.Compound,
                    ExcelStructuralCrossSection.AllowedProfileLibrariesForCompoundCrossSections,
                    enumMapper)
                .HasDefaultValueWhen(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Parametric,
                    instance => instance.Shape = ExcelProfileLibraryId.Rectangle)
                .IsVersionedTo(new Version(1, 0, 6), ApplyConditionTo.CurrentValidator)
                .IsRequiredWhen(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Compound ||
                                instance.CrossSectionType == ExcelCrossSectionType.Parametric)
                .IsVersionedFrom(new Version(1, 0, 7), ApplyConditionTo.CurrentValidator)
                .PerformsActionWhen(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Combination ||
                                instance.CrossSectionType == ExcelCrossSectionType.Manufactured ||
                                instance.CrossSectionType == ExcelCrossSectionType.General,
                    instance => instance.Shape = default);
            // Form code only applies to Combination and Default rows, is limited to 0 through 23
            // and defaults to 0; other types have it reset to default.
            RuleFor(crossSection => crossSection.FormCode)
                .IsInRange(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Combination ||
                                instance.CrossSectionType == ExcelCrossSectionType.Manufactured,
                    0d, 23d)
                .HasDefaultValueWhen(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Combination ||
                                instance.CrossSectionType == ExcelCrossSectionType.Manufactured,
                    instance => instance.FormCode = 0)
                .PerformsActionWhen(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Parametric ||
                                instance.CrossSectionType == ExcelCrossSectionType.Compound ||
                                instance.CrossSectionType == ExcelCrossSectionType.General,
                    instance => instance.FormCode = default);
            // Same pattern as form code, with a range of 0 through 118.
            RuleFor(crossSection => crossSection.DescriptionId)
                .IsInRange(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Combination ||
                                instance.CrossSectionType == ExcelCrossSectionType.Manufactured,
                    0d, 118d)
                .HasDefaultValueWhen(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Combination ||
                                instance.CrossSectionType == ExcelCrossSectionType.Manufactured,
                    instance => instance.DescriptionId = 0)
                .PerformsActionWhen(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Parametric ||
                                instance.CrossSectionType == ExcelCrossSectionType.Compound ||
                                instance.CrossSectionType == ExcelCrossSectionType.General,
                    instance => instance.DescriptionId = default)
                .WithNameFromConfiguration();
            // Profile is cleared for Parametric rows and required for every other type, including
            // a row whose type is null.
            RuleFor(crossSection => crossSection.Profile)
                .PerformsActionWhen(
                    instance => instance.CrossSectionType == ExcelCrossSectionType.Parametric,
                    instance => instance.Profile = null)
                .IsRequiredWhen(
                    instance => instance.CrossSectionType != ExcelCrossSectionType.Parametric)
                .WithMessage("'{PropertyName}' is required when 'Type' is not 'Parametric'");
        }
    }
}
