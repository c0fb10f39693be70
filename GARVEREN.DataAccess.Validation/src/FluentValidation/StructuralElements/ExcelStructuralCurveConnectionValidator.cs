/*
 * Declares the FluentValidation rules for a curve connection row read from Excel, all set up in
 * the constructor. The rules cover the member reference, three enum settings that each carry a
 * fallback assignment, and the start and end positions, whose checks depend on
 * CoordinateDefinition. They also cover the constraint data; the enum mapper passed in goes only
 * to the constraint-type check.
 */
namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements;

using global::FluentValidation;
using UnitsNet;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;

internal sealed class ExcelStructuralCurveConnectionValidator : ExcelBaseValidator<ExcelStructuralCurveConnection>
{
    public ExcelStructuralCurveConnectionValidator(IExcelEnumToStringMapper enumMapper)
    {
        // Each of the two references is required only when the other is blank, so a row may give
        // either one but cannot leave both empty.
        this.RuleFor(instance => instance.Member)
            .IsRequiredWhen(instance => string.IsNullOrWhiteSpace(instance.MemberRib));
        this.RuleFor(instance => instance.MemberRib)
            .IsRequiredWhen(instance => string.IsNullOrWhiteSpace(instance.Member));

        this.RuleFor(instance => instance.CoordinateSystem)
            .IsInEnum()
            .HasDefaultValue(instance => instance.CoordinateSystem = ExcelCoordinateSystem.Local);
        this.RuleFor(instance => instance.CoordinateDefinition)
            .IsInEnum()
            .HasDefaultValue(instance => instance.CoordinateDefinition = ExcelCoordinateDefinition.Relative);
        this.RuleFor(instance => instance.Origin)
            .IsInEnum()
            .HasDefaultValue(instance => instance.Origin = ExcelOrigin.FromStart);


        // With Relative coordinates the fallback assignment is 0.0 and the value must lie between
        // 0 and 1. With Absolute coordinates the value must be supplied. Start and end are each
        // checked against the other.
        this.RuleFor(instance => instance.StartPoint)
            .HasDefaultValueWhen(
                instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative,
                instance => instance.StartPoint = 0.0)
            .IsRequiredWhen(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Absolute)
            .IsInRange(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative, 0.0, 1.0)
            .HasDifferentPositionThan(instance => instance.EndPoint);
        this.RuleFor(instance => instance.EndPoint)
            .HasDefaultValueWhen(
                instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative,
                instance => instance.EndPoint = 1.0)
            .IsRequiredWhen(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Absolute)
            .IsInRange(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative, 0.0, 1.0)
            .HasDifferentPositionThan(instance => instance.StartPoint);

        // The nullable UnitsNet quantities Pressure and RotationalStiffnessPerLength are the value
        // types given to both constraint checks.
        this.ValidateConstraintType<ExcelStructuralCurveConnection, Pressure?, RotationalStiffnessPerLength?>(enumMapper);
        this.ValidateConstraints<ExcelStructuralCurveConnection, Pressure?, RotationalStiffnessPerLength?>();
    }
}
