/*
 * Declares rules for a curve edge row: Nodes, Segments and Member2D must be non-empty, and
 * Segments must also pass a shape check.
 */
namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements;

using global::FluentValidation;
using GARVEREN.DataAccess.Models.StructuralElements;

internal sealed class ExcelStructuralCurveEdgeValidator : ExcelBaseValidator<ExcelStructuralCurveEdge>
{
    public ExcelStructuralCurveEdgeValidator()
    {
        this.RuleFor(instance => instance.Nodes)
            .NotEmpty();

        this.RuleFor(instance => instance.Segments)
            .NotEmpty()
            .HasValidShapes();

        // The name shown for Member2D in errors is taken from configuration.
        this.RuleFor(instance => instance.Member2D)
            .NotEmpty()
            .WithNameFromConfiguration();
    }
}
