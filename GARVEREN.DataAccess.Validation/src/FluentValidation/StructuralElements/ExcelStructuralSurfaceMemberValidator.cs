/*
 * Registers validation rules for a 2D structural surface member from Excel. Material, edge shapes
 * and nodes must be non-empty, and enum fields must hold defined values. Several fields also get a
 * lambda that writes a fallback value into the instance. The rules are set up once in the
 * constructor.
 */
using FluentValidation;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    internal sealed class ExcelStructuralSurfaceMemberValidator : ExcelBaseValidator<ExcelStructuralSurfaceMember>
    {
        public ExcelStructuralSurfaceMemberValidator()
        {
            // The lambda assigns to the object being validated, so validation can change the
            // model, here using Plate as the fallback type.
            RuleFor(instance => instance.Type).HasDefaultValue(instance => instance.Type = ExcelMember2DType.Plate);

            RuleFor(instance => instance.Material).NotEmpty();

            RuleFor(instance => instance.Behaviour).IsInEnum().HasDefaultValue(instance => instance.Behaviour = ExcelMember2DBehaviour.Isotropic);

            RuleFor(instance => instance.Layer).HasDefaultValue(instance => instance.Layer = "StructuralSurfaceMember");

            // IsInEnum rejects numeric values that match no enum member, and NotNull also requires
            // a value to be present.
            RuleFor(instance => instance.LCSAdjustmentLCS).IsInEnum().NotNull();

            RuleFor(instance => instance.LCSAdjustmentX).NotNull();

            RuleFor(instance => instance.LCSAdjustmentY).NotNull();

            RuleFor(instance => instance.LCSAdjustmentZ).NotNull();

            RuleFor(instance => instance.EdgeShapes).NotEmpty().HasValidShapes();

            RuleFor(instance => instance.Nodes).NotEmpty();

            RuleFor(instance => instance.Color).IsColor();

            RuleFor(instance => instance.Shape).IsInEnum().HasDefaultValue(instance => instance.Shape = ExcelMember2DShape.Flat);

            RuleFor(instance => instance.Alignment).IsInEnum().HasDefaultValue(instance => instance.Alignment = ExcelMember2DAlignment.Centre);

            RuleFor(instance => instance.ThicknessType).IsInEnum().HasDefaultValue(instance => instance.ThicknessType = ExcelSurfaceDistributionVarying.Constant);

            // Thickness has no fallback lambda, and its check is separate from the enum rule on
            // ThicknessType.
            RuleFor(instance => instance.Thickness).HasValidMemberThicknessDefinition();
        }
    }
}
