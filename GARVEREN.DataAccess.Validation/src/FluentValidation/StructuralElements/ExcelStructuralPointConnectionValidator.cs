/*
 * Validates an ExcelStructuralPointConnection by requiring each of its X, Y and Z properties to be
 * non-null. The constructor registers one FluentValidation rule per property, and each rule takes
 * its display name through WithNameFromConfiguration.
 */
using FluentValidation;
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements
{
    /// <summary>
    /// ExcelStructuralPointConnectionValidator
    /// </summary>
    /// <seealso cref="GARVEREN.DataAccess.Validation.FluentValidation.ExcelBaseValidator&lt;GARVEREN.DataAccess.Models.StructuralElements.ExcelStructuralPointConnection&gt;" />
    internal sealed class ExcelStructuralPointConnectionValidator : ExcelBaseValidator<ExcelStructuralPointConnection>
    {
        #region  Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GARVEREN.DataAccess.Validation.FluentValidation.StructuralElements.ExcelStructuralPointConnectionValidator"/> class.
        /// </summary>
        public ExcelStructuralPointConnectionValidator()
        {
            // NotNull rejects only null, so any non-null value, including 0, passes this rule.
            RuleFor(node => node.X)
                .NotNull()
                .WithNameFromConfiguration();
            // Y gets a separate rule, so its failure is reported for Y rather than merged with X.
            RuleFor(node => node.Y)
                .NotNull()
                .WithNameFromConfiguration();
            // Z repeats the same pattern, completing the three rules declared in the constructor.
            RuleFor(node => node.Z)
                .NotNull()
                .WithNameFromConfiguration();
        }

        #endregion  Constructors
    }
}
