/*
 * Validates an Excel structural curve member rib with FluentValidation, registering every rule in
 * the constructor. Cross-section, 2D member, nodes and segments must be non-empty, enum fields
 * must hold declared values, and the colour must pass IsColor. Most optional fields get a lambda
 * that writes a default into the instance, and the four width fields take their default from
 * EffectiveWidth.
 */
using FluentValidation;
using JetBrains.Annotations;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;
using UnitsNet;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    /// <summary>
    /// Validator class for an Excel structural curve member rib.
    /// </summary>
    [UsedImplicitly]
    internal sealed class ExcelStructuralCurveMemberRibValidator : ExcelBaseValidator<ExcelStructuralCurveMemberRib>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralCurveMemberRibValidator"/> class.
        /// </summary>
        public ExcelStructuralCurveMemberRibValidator()
        {
            // NotEmpty fails on null, empty or whitespace strings and default values, so a missing
            // cross-section is rejected.
            this.RuleFor(instance => instance.CrossSection).NotEmpty();

            // The lambda assigns the layer name onto the validated object itself.
            this.RuleFor(instance => instance.Layer).HasDefaultValue(instance => instance.Layer = "StructuralCurveMemberRib");

            // IsInEnum rejects numeric values with no declared enum member; Centre is the
            // alignment default.
            this.RuleFor(instance => instance.Alignment).IsInEnum()
                .HasDefaultValue(instance => instance.Alignment = ExcelRibAlignment.Centre);

            this.RuleFor(instance => instance.Position).IsInEnum()
                .HasDefaultValue(instance => instance.Position = ExcelRibShape.TSym);

            this.RuleFor(instance => instance.EffectiveWidth).IsInEnum()
                .HasDefaultValue(instance => instance.EffectiveWidth = ExcelRibWidth.Width);

            this.RuleFor(instance => instance.Behaviour).IsInEnum()
                .HasDefaultValue(instance => instance.Behaviour = ExcelCurveBehaviour.Standard);

            this.RuleFor(instance => instance.Member2D).NotEmpty();

            this.RuleFor(instance => instance.TypeOfConnection).IsInEnum()
                .HasDefaultValue(instance => instance.TypeOfConnection = ExcelTypeOfConnection.FullShearConnection);

            this.RuleFor(instance => instance.Color).IsColor();

            this.RuleFor(instance => instance.Nodes).NotEmpty();

            // Segments must be non-empty and are also checked by HasValidShapes.
            this.RuleFor(instance => instance.Segments).NotEmpty().HasValidShapes();

            // For Width the default is a Length of 500 mm, and for NumberOfThickness it is the
            // plain number 5. For any other EffectiveWidth, neither condition matches. The
            // EffectiveWidth rule is declared above, and FluentValidation runs rules in
            // declaration order.
            this.RuleFor(instance => instance.WidthLeftForCheck)
                .HasDefaultValueWhen(instance => instance.EffectiveWidth == ExcelRibWidth.Width,
                    instance => instance.WidthLeftForCheck = Length.FromMillimeters(500))
                .HasDefaultValueWhen(instance => instance.EffectiveWidth == ExcelRibWidth.NumberOfThickness,
                    instance => instance.WidthLeftForCheck = 5d);

            // The right check width follows the same EffectiveWidth scheme as the left.
            this.RuleFor(instance => instance.WidthRightForCheck)
                .HasDefaultValueWhen(instance => instance.EffectiveWidth == ExcelRibWidth.Width,
                    instance => instance.WidthRightForCheck = Length.FromMillimeters(500))
                .HasDefaultValueWhen(instance => instance.EffectiveWidth == ExcelRibWidth.NumberOfThickness,
                    instance => instance.WidthRightForCheck = 5d);

            // The force widths repeat the check-width defaults, so all four start equal, e.g. 500
            // mm each for Width.
            this.RuleFor(instance => instance.WidthLeftForForces)
                .HasDefaultValueWhen(instance => instance.EffectiveWidth == ExcelRibWidth.Width,
                    instance => instance.WidthLeftForForces = Length.FromMillimeters(500))
                .HasDefaultValueWhen(instance => instance.EffectiveWidth == ExcelRibWidth.NumberOfThickness,
                    instance => instance.WidthLeftForForces = 5d);

            this.RuleFor(instance => instance.WidthRightForForces)
                .HasDefaultValueWhen(instance => instance.EffectiveWidth == ExcelRibWidth.Width,
                    instance => instance.WidthRightForForces = Length.FromMillimeters(500))
                .HasDefaultValueWhen(instance => instance.EffectiveWidth == ExcelRibWidth.NumberOfThickness,
                    instance => instance.WidthRightForForces = 5d);
        }
    }
}
