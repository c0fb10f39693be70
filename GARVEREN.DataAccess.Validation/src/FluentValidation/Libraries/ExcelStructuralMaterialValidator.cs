using FluentValidation;
using GARVEREN.DataAccess.Models.Libraries;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Libraries
{
    /// <summary>
    /// Validator for the <see cref="ExcelStructuralMaterial"/> class
    /// </summary>
    /// <seealso cref="FluentValidation.AbstractValidator{ExcelStructuralMaterial}" />
    internal sealed class ExcelStructuralMaterialValidator : ExcelBaseValidator<ExcelStructuralMaterial>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelStructuralMaterialValidator"/> class.
        /// </summary>
        public ExcelStructuralMaterialValidator()
        {
            // Type only has to be present, so any value of it passes, while Quality must also be
            // non-empty, which for text rules out an empty string.
            RuleFor(material => material.Type).NotNull();
            RuleFor(material => material.Quality).NotEmpty();
        }
    }
}
