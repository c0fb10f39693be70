/*
 * Checks an ExcelStructuralSurfaceMemberRegion: alignment must be a declared enum member, with
 * Centre supplied as its default, and the 2D member, material, nodes and edge shapes must be
 * non-empty. Thickness must be non-null.
 */
using FluentValidation;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    /// <summary>
    /// Validates the <see cref="ExcelStructuralSurfaceMemberRegion"/> instance.
    /// </summary>
    /// <seealso cref="AbstractValidator{T}"/>
    internal sealed class ExcelStructuralSurfaceMemberRegionValidator : ExcelBaseValidator<ExcelStructuralSurfaceMemberRegion>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralSurfaceMemberRegionValidator"/> class.
        /// </summary>
        public ExcelStructuralSurfaceMemberRegionValidator()
        {
            // IsInEnum fails on a number cast to ExcelMember2DAlignment that matches no declared
            // member.
            RuleFor(instance => instance.Alignment)
                .IsInEnum()
                .HasDefaultValue(instance => instance.Alignment = ExcelMember2DAlignment.Centre);

            RuleFor(instance => instance.Member2D)
                .NotEmpty();

            RuleFor(instance => instance.Material)
                .NotEmpty();

            RuleFor(instance => instance.Thickness)
                .NotNull();

            RuleFor(instance => instance.Nodes)
                .NotEmpty();

            // Under FluentValidation's default cascade mode, HasValidShapes still runs when
            // NotEmpty has already failed.
            RuleFor(instance => instance.EdgeShapes)
                .NotEmpty()
                .HasValidShapes();
        }
    }
}
