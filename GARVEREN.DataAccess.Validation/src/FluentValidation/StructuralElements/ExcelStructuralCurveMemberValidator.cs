/*
 * Validates a structural curve member read from an Excel source: nodes, cross-section and segments
 * must be present, enum fields are range-checked, and optional fields get defaults through
 * lambdas. PreValidate runs first and fills a missing LCS adjustment type with VectorY for sources
 * at version 1.0.8 or older, so the later rules find a value. The X, Y and Z adjustment rules sit
 * inside DependentRules, so FluentValidation evaluates them only when the LCS type rule passes.
 * The Y and Z defaults depend on that LCS type.
 */
using System;
using FluentValidation;
using FluentValidation.Results;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    internal sealed class ExcelStructuralCurveMemberValidator : ExcelBaseValidator<ExcelStructuralCurveMember>
    {
        protected override bool PreValidate(ValidationContext<ExcelStructuralCurveMember> context, ValidationResult result)
        {
            var sourceGarverenVersion = context.GetSourceGarverenVersion();
            // Version comparison goes component by component: 1.0.8 and 1.0.7 qualify, but 1.0.9
            // does not.
            if (sourceGarverenVersion <= new Version(1, 0, 8))
            {
                if (!context.InstanceToValidate.LCSAdjustmentLCS.HasValue)
                {
                    // Only a missing value is replaced. An LCS type the older file already holds
                    // is kept.
                    context.InstanceToValidate.LCSAdjustmentLCS = ExcelCurveLCSType.VectorY;
                }
            }

            // Returning true lets the rule set run. A false result would stop validation before
            // any rule.
            return true;
        }

        public ExcelStructuralCurveMemberValidator()
        {
            RuleFor(instance => instance.Nodes).NotEmpty();
            RuleFor(instance => instance.CrossSection).NotEmpty();
            RuleFor(instance => instance.Segments)
                .NotEmpty()
                .HasValidShapes();

            // The PerformsActionWhen lambda rewrites FromUCS to VectorY, so FromUCS never reaches
            // the dependent X, Y and Z rules.
            RuleFor(instance => instance.LCSAdjustmentLCS)
                .IsInEnum()
                .PerformsActionWhen(
                    instance => instance.LCSAdjustmentLCS == ExcelCurveLCSType.FromUCS,
                    instance => instance.LCSAdjustmentLCS = ExcelCurveLCSType.VectorY)
                .HasDefaultValue(
                    instance => instance.LCSAdjustmentLCS = ExcelCurveLCSType.VectorY)
                .IsVersionedTo(new Version(1, 0, 8))
                .NotEmpty()
                .IsVersionedFrom(new Version(1, 0, 9))
                .WithNameFromConfiguration()
            .DependentRules(() =>
            {
                // The X offset's default lambda sets zero whatever the LCS type.
                RuleFor(instance => instance.LCSAdjustmentX)
                    .HasDefaultValue(
                        instance => instance.LCSAdjustmentX = Length.Zero)
                    .IsVersionedTo(new Version(1, 0, 8))
                    .NotNull()
                    .IsVersionedFrom(new Version(1, 0, 9))
                    .WithNameFromConfiguration();

                // For VectorY or PointY the Y default is 1 m, and for VectorZ or PointZ it is
                // zero. The Z rule below mirrors this. For example, an old row with LCS VectorZ
                // and blank offsets gets Y = 0 and Z = 1 m.
                RuleFor(instance => instance.LCSAdjustmentY)
                    .HasDefaultValueWhen(
                        instance => instance.LCSAdjustmentLCS == ExcelCurveLCSType.VectorY ||
                                    instance.LCSAdjustmentLCS == ExcelCurveLCSType.PointY,
                        instance => instance.LCSAdjustmentY = Length.FromMeters(1))
                    .IsVersionedTo(new Version(1, 0, 8))
                    .HasDefaultValueWhen(
                        instance => instance.LCSAdjustmentLCS == ExcelCurveLCSType.VectorZ ||
                                    instance.LCSAdjustmentLCS == ExcelCurveLCSType.PointZ,
                        instance => instance.LCSAdjustmentY = Length.Zero)
                    .IsVersionedTo(new Version(1, 0, 8))
                    .NotNull()
                    .IsVersionedFrom(new Version(1, 0, 9))
                    .WithNameFromConfiguration();

                RuleFor(instance => instance.LCSAdjustmentZ)
                    .HasDefaultValueWhen(
                        instance => instance.LCSAdjustmentLCS == ExcelCurveLCSType.VectorY ||
                                    instance.LCSAdjustmentLCS == ExcelCurveLCSType.PointY,
                        instance => instance.LCSAdjustmentZ = Length.Zero)
                    .IsVersionedTo(new Version(1, 0, 8))
                    .HasDefaultValueWhen(
                        instance => instance.LCSAdjustmentLCS == ExcelCurveLCSType.VectorZ ||
                                    instance.LCSAdjustmentLCS == ExcelCurveLCSType.PointZ,
                        instance => instance.LCSAdjustmentZ = Length.FromMeters(1))
                    .IsVersionedTo(new Version(1, 0, 8))
                    .NotNull()
                    .IsVersionedFrom(new Version(1, 0, 9))
                    .WithNameFromConfiguration();
            });

            // Type gets a default only and, unlike Behaviour and SystemLine, has no IsInEnum
            // check.
            RuleFor(instance => instance.Type)
                .HasDefaultValue(
                    instance => instance.Type = ExcelMember1DType.General);

            RuleFor(instance => instance.Behaviour)
                .HasDefaultValue(
                    instance => instance.Behaviour = ExcelCurveBehaviour.Standard)
                .IsInEnum()
                .WithNameFromConfiguration();

            RuleFor(instance => instance.SystemLine)
                .HasDefaultValue(
                    instance => instance.SystemLine = ExcelCurveAlignment.Centre)
                .IsInEnum();

            // The default layer is a fixed string that is the same for every member.
            RuleFor(instance => instance.Layer)
                .HasDefaultValue(
                    instance => instance.Layer = "StructuralCurveMember");

            // Color has no default, only the IsColor check.
            RuleFor(instance => instance.Color)
                .IsColor();
        }
    }
}
