/*
 * Declares FluentValidation rules for a surface-edge connection row. The 2D member and the edge
 * must be present. Coordinate definition and origin are checked against their enums, with lambdas
 * that set Relative and FromStart as defaults. Start and end points are checked according to the
 * coordinate definition. Constraint type and constraints go through shared helpers, with the enum
 * mapper passed to the type check.
 */
using FluentValidation;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    internal sealed class ExcelRelConnectsSurfaceEdgeValidator
        : ExcelBaseValidator<ExcelRelConnectsSurfaceEdge>
    {
        #region Constructors and Destructors

        public ExcelRelConnectsSurfaceEdgeValidator(IExcelEnumToStringMapper enumMapper)
        {
            RuleFor(instance => instance.Member2D).NotEmpty();

            RuleFor(instance => instance.Edge).NotNull();

            RuleFor(instance => instance.CoordinateDefinition).IsInEnum().HasDefaultValue(instance => instance.CoordinateDefinition = ExcelCoordinateDefinition.Relative);
            RuleFor(instance => instance.Origin).IsInEnum().HasDefaultValue(instance => instance.Origin = ExcelOrigin.FromStart);

            // Under Relative, the default lambdas set the start to 0 and the end to 1, and the 0–1
            // range check applies. Under Absolute, the point is required instead. Each point's
            // position is also compared with the other's.
            RuleFor(instance => instance.StartPoint).HasDefaultValueWhen(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative, instance => instance.StartPoint = 0d).IsRequiredWhen(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Absolute).IsInRange(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative, 0d, 1d).HasDifferentPositionThan(instance => instance.EndPoint);
            RuleFor(instance => instance.EndPoint).HasDefaultValueWhen(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative, instance => instance.EndPoint = 1d).IsRequiredWhen(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Absolute).IsInRange(instance => instance.CoordinateDefinition == ExcelCoordinateDefinition.Relative, 0d, 1d).HasDifferentPositionThan(instance => instance.StartPoint);

            // Pressure and RotationalStiffnessPerLength are the quantity types given to both
            // constraint helpers.
            this.ValidateConstraintType<ExcelRelConnectsSurfaceEdge, Pressure?, RotationalStiffnessPerLength?>(enumMapper);
            this.ValidateConstraints<ExcelRelConnectsSurfaceEdge, Pressure?, RotationalStiffnessPerLength?>();
        }

        #endregion
    }
}
