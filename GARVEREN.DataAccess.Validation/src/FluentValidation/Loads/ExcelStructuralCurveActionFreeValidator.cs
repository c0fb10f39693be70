using FluentValidation;

using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Loads
{
    /// <summary>
    /// Provides FluentValidation rules for validating instances of <see cref="ExcelStructuralCurveActionFree"/>.
    /// </summary>
    /// <remarks>This validator ensures that all required properties of an <see
    /// cref="ExcelStructuralCurveActionFree"/> instance adhere to the expected constraints. It includes rules for
    /// validating enum values, non-empty collections, and specific coordinate and shape validations, ensuring data
    /// integrity before processing or modeling.</remarks>
    internal sealed class ExcelStructuralCurveActionFreeValidator : ExcelBaseValidator<ExcelStructuralCurveActionFree>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralCurveActionFreeValidator"/> class.
        /// </summary>
        public ExcelStructuralCurveActionFreeValidator()
        {
            // Type has no enum check, unlike the other defaulted fields; an unset value becomes
            // Unset rather than a concrete load type.
            RuleFor(instance => instance.Type)
                .HasDefaultValue(instance => instance.Type = ExcelActionLoadType.Standard);

            // A missing distribution is filled in as Uniform, so later rules and modelling always
            // see a value.
            RuleFor(instance => instance.Distribution)
                .IsInEnum()
                .HasDefaultValue(instance => instance.Distribution = ExcelCurveDistribution.Uniform);

            RuleFor(instance => instance.Direction)
                .IsInEnum()
                .HasDefaultValue(instance => instance.Direction = ExcelActionDirection.Z);

            RuleFor(instance => instance.LoadCase)
                .NotEmpty();

            RuleFor(instance => instance.CoordinatesX)
                .NotEmpty();

            RuleFor(instance => instance.CoordinatesY)
                .NotEmpty();

            RuleFor(instance => instance.CoordinatesZ)
                .NotEmpty();

            // Applied to the whole row, as checking the nodes needs the X, Y and Z coordinate
            // lists together.
            RuleFor(instance => instance)
                .HasValidCoordinateNodes();

            // Shapes are checked only once Segments is known to be non-empty.
            RuleFor(instance => instance.Segments)
                .NotEmpty()
                .HasValidShapes();

            RuleFor(instance => instance.CoordinateSystem)
                .IsInEnum()
                .HasDefaultValue(instance => instance.CoordinateSystem = ExcelCoordinateSystem.Global);
            
            RuleFor(instance => instance.Location)
                .IsInEnum()
                .HasDefaultValue(instance => instance.Location = ExcelLocation.Length);

            // Direction vectors are checked last, after Direction and CoordinateSystem have been
            // given their defaults, so an unset direction is checked as Global_Z in the Global
            // system.
            this.ValidateDirectionVectors();
        }
    }
}
