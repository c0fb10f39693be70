/*
 * Checks an ExcelStructuralSurfaceConnection: its 2D member and subsoil name must be non-empty,
 * the subsoil stiffness and the C1X, C1Y, C2X and C2Y coefficients must be non-null, and
 * SubsoilC1Z is given "Linear" as its default value.
 */
using FluentValidation;
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    /// <summary>
    /// Validates the <see cref="ExcelStructuralSurfaceConnection"/> instance.
    /// </summary>
    /// <seealso cref="AbstractValidator{T}"/>
    internal sealed class ExcelStructuralSurfaceConnectionValidator : ExcelBaseValidator<ExcelStructuralSurfaceConnection>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralSurfaceConnectionValidator"/> class.
        /// </summary>
        public ExcelStructuralSurfaceConnectionValidator()
        {
            // NotEmpty fails on null, on empty or whitespace-only strings, on empty collections
            // and on a type's default value.
            RuleFor(instance => instance.Member2D)
                .NotEmpty();

            RuleFor(instance => instance.SubsoilName)
                .NotEmpty();

            // This is the only rule in this validator that carries a fallback; the lambda passed
            // to HasDefaultValue assigns "Linear" to SubsoilC1Z.
            RuleFor(instance => instance.SubsoilC1Z)
                .HasDefaultValue(instance => instance.SubsoilC1Z = "Linear");

            // NotNull fails only on null, so unlike NotEmpty it lets a default value such as zero
            // pass.
            RuleFor(instance => instance.SubsoilC2X)
                .NotNull();

            RuleFor(instance => instance.SubsoilC2Y)
                .NotNull();

            RuleFor(instance => instance.SubsoilStiffness)
                .NotNull();

            RuleFor(instance => instance.SubsoilC1X)
                .NotNull();

            RuleFor(instance => instance.SubsoilC1Y)
                .NotNull();
        }
    }
}
