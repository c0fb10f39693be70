/*
 * Checks the thickness definition of a surface member against its distribution type. IsValid hands
 * the value to IsValidMemberThickness, which returns an empty string for a valid definition or the
 * reason it is invalid. A non-blank reason is placed into the {Reason} placeholder and the
 * property fails. A constant distribution takes one thickness, DirectionXY takes three
 * point/thickness pairs, and every other distribution takes exactly two, with zero thicknesses
 * rejected in all cases.
 */
using FluentValidation;
using FluentValidation.Validators;
using GARVEREN.DataAccess.Models.Extensions;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Validation.FluentValidation.SubItemValidators
{
    /// <summary>
    /// Validator for member thicknesses
    /// </summary>
    /// <seealso cref="PropertyValidator{ExcelStructuralSurfaceMember,ExcelMemberThickness}" />
    internal sealed class HasValidMemberThicknessDefinitionValidator : PropertyValidator<ExcelStructuralSurfaceMember, ExcelMemberThickness>
    {
        /// <summary>
        /// The name of the validator.
        /// </summary>
        public override string Name => "MemberThicknessValidator";

        /// <summary>
        /// Gets the default message template.
        /// </summary>
        /// <param name="errorCode">The error code.</param>
        /// <returns>
        /// The <see cref="string" />.
        /// </returns>
        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "Error parsing the field '{PropertyName}'. {Reason}";
        }

        /// <summary>
        /// Determines whether the specified context is valid.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="propertyValue">The property value.</param>
        /// <returns>
        ///   <c>true</c> if the specified context is valid; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsValid(ValidationContext<ExcelStructuralSurfaceMember> context, ExcelMemberThickness propertyValue)
        {
            // A null thickness gets a reason back rather than being skipped, so this property is
            // always required.
            string error = IsValidMemberThickness(propertyValue);

            if (string.IsNullOrWhiteSpace(error))
                return true;

            context.MessageFormatter.AppendArgument("Reason", error);

            return false;
        }

        /// <summary>
        /// Determines if the definition of a member thickness is valid. Returns an empty string if it is valid. If it is not
        /// valid the reason is returned.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// The <see cref="string" />.
        /// </returns>
        private string IsValidMemberThickness(ExcelMemberThickness value)
        {
            if (value == null)
                return "It is required.";

            // Checked before any thickness field is read, because the distribution decides which
            // fields must and must not be filled.
            ExcelSurfaceDistributionVarying? distribution = value.Distribution;

            if (distribution == null)
                return "It needs a valid distribution.";

            // The three distribution blocks below are mutually exclusive, so at most one of them
            // runs for a given value.
            if (distribution == ExcelSurfaceDistributionVarying.Constant)
            {
                if (value.ThicknessFirst.UnitsNetEquals(null))
                    return $"It has to be a number when type is '{value.Distribution}'.";

                if (value.ThicknessFirst.UnitsNetEquals(UnitsNet.Length.Zero))
                    return "Zero is not allowed as a value.";

                // A constant thickness must stand alone: any second or third thickness or any
                // point name fails the definition.
                if (!value.ThicknessSecond.UnitsNetEquals(null) || !value.ThicknessThird.UnitsNetEquals(null) || !string.IsNullOrWhiteSpace(value.PointFirst) || !string.IsNullOrWhiteSpace(value.PointSecond) || !string.IsNullOrWhiteSpace(value.PointThird))
                    return $"It has to be a number when type is '{value.Distribution}'.";
            }

            if (distribution == ExcelSurfaceDistributionVarying.DirectionXY)
            {
                // All six fields must be filled before the zero check, so a missing entry is
                // reported as a format error rather than a value error.
                if (string.IsNullOrWhiteSpace(value.PointFirst) || value.ThicknessFirst.UnitsNetEquals(null) || string.IsNullOrWhiteSpace(value.PointSecond) || value.ThicknessSecond.UnitsNetEquals(null) || string.IsNullOrWhiteSpace(value.PointThird) || value.ThicknessThird.UnitsNetEquals(null))
                    return $"It has an incorrect format when type is '{value.Distribution}'. Example format: 'N1:100;N2:200;N3:300'.";

                if (value.ThicknessFirst.UnitsNetEquals(UnitsNet.Length.Zero) || value.ThicknessSecond.UnitsNetEquals(UnitsNet.Length.Zero) || value.ThicknessThird.UnitsNetEquals(UnitsNet.Length.Zero))
                    return "It has an incorrect value. Zero is not allowed as value for any of the three points.";
            }

            // Every remaining distribution falls under this two-point rule.
            if (distribution != ExcelSurfaceDistributionVarying.Constant && distribution != ExcelSurfaceDistributionVarying.DirectionXY)
            {
                if (string.IsNullOrWhiteSpace(value.PointFirst) || value.ThicknessFirst.UnitsNetEquals(null) || string.IsNullOrWhiteSpace(value.PointSecond) || value.ThicknessSecond.UnitsNetEquals(null))
                    return $"It has an incorrect format when type is '{value.Distribution}'. Expected format: 'N1:100;N2:200'.";
                // The third pair must be empty here. For example, PointFirst and PointSecond with
                // thicknesses 100 and 200 and nothing in the third pair pass this check and the
                // zero check below.
                if (!string.IsNullOrWhiteSpace(value.PointThird) || !value.ThicknessThird.UnitsNetEquals(null))
                    return $"It has an incorrect format when type is '{value.Distribution}'. Expected format: 'N1:100;N2:200'.";
                if (value.ThicknessFirst.UnitsNetEquals(UnitsNet.Length.Zero) || value.ThicknessSecond.UnitsNetEquals(UnitsNet.Length.Zero))
                    return "It has an incorrect value. Zero is not allowed as value for any of the two points.";
            }

            // An empty string means valid; IsValid treats it, like any blank reason, as success.
            return string.Empty;
        }
    }
}
