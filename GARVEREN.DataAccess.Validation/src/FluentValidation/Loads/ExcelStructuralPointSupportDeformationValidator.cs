/*
 * Validates an Excel point support deformation row. The direction must be a defined enum value.
 * Whichever of translation or rotation is set must appear without the other and must pair with a
 * direction from its own group: X, Y or Z for translation, and Rx, Ry or Rz for rotation. A row
 * with neither value skips both paired rules.
 */
using FluentValidation;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using System.Linq;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    internal sealed class ExcelStructuralPointSupportDeformationValidator : ExcelBaseValidator<ExcelStructuralPointSupportDeformation>
    {
        private ExcelDeformationDirection[] AllowedDirectionsWhenUsingTranslation =
        {
            ExcelDeformationDirection.X,
            ExcelDeformationDirection.Y,
            ExcelDeformationDirection.Z,
        };

        private ExcelDeformationDirection[] AllowedDirectionsWhenUsingRotation =
        {
            ExcelDeformationDirection.Rx,
            ExcelDeformationDirection.Ry,
            ExcelDeformationDirection.Rz
        };

        public ExcelStructuralPointSupportDeformationValidator()
        {
            RuleFor(instance => instance.Direction).IsInEnum();

            // For example, a row with a translation and direction Rx fails, because Rx is not in
            // the translation group. A row with both translation and rotation fails this rule and
            // the rotation rule below.
            RuleFor(instance => instance)
                .Must(instance => !instance.Rotation.HasValue
                    && instance.Direction.HasValue
                    && AllowedDirectionsWhenUsingTranslation.Contains(instance.Direction.Value))
                .When(instance => instance.Translation.HasValue);

            RuleFor(instance => instance)
                .Must(instance => !instance.Translation.HasValue
                    && instance.Direction.HasValue
                    && AllowedDirectionsWhenUsingRotation.Contains(instance.Direction.Value))
                .When(instance => instance.Rotation.HasValue);
        }
    }
}
