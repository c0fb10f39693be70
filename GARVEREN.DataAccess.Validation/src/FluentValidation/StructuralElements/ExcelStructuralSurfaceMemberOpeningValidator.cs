using GARVEREN.DataAccess.Models.StructuralElements;
using FluentValidation;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    /// <summary>
    /// Validates the <see cref="ExcelStructuralSurfaceMemberOpening"/> instance.
    /// </summary>
    /// <seealso cref="AbstractValidator{T}"/>
    internal sealed class ExcelStructuralSurfaceMemberOpeningValidator : ExcelBaseValidator<ExcelStructuralSurfaceMemberOpening>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralSurfaceMemberOpeningValidator"/> class.
        /// </summary>
        public ExcelStructuralSurfaceMemberOpeningValidator()
        {
            // An opening needs both its node list and the 2D member it cuts; an empty list or
            // blank name fails.
            RuleFor(instance => instance.Nodes)
                .NotEmpty();

            // Edge shapes must be non-empty before shape checking runs; HasValidShapes checks the
            // listed shapes for this opening.
            RuleFor(instance => instance.EdgeShapes)
                .NotEmpty()
                .HasValidShapes();

            RuleFor(instance => instance.Member2D)
                .NotEmpty();
        }
    }
}
