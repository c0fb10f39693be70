using System.Collections.Generic;
using System.Linq;

namespace GARVEREN.DataAccess.Models
{
    /// <summary>
    /// Export result object that holds all <see cref="ExcelValidationResult"/>.
    /// </summary>
    public sealed class ExcelExportResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelExportResult"/> class.
        /// </summary>
        /// <param name="model">The generated <c>Excel</c> model.</param>
        public ExcelExportResult(ExcelModel model)
        {
            // The single-argument constructor starts with no validation results, so success is
            // assumed rather than derived.
            this.IsSuccess = true;
            this.ValidationResults = new List<ExcelValidationResult>();
            this.Model = model;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelExportResult"/> class.
        /// </summary>
        /// <param name="model">The generated <c>Excel</c> model.</param>
        /// <param name="isSuccess">Result of the export was successful.</param>
        public ExcelExportResult(ExcelModel model, bool isSuccess)
        {
            // Success is taken as given here; ValidationResults stays empty even when isSuccess is
            // false, so callers cannot learn why.
            this.IsSuccess = isSuccess;
            this.Model = model;
            this.ValidationResults = new List<ExcelValidationResult>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelExportResult"/> class.
        /// </summary>
        public ExcelExportResult(
            ExcelModel model,
            IReadOnlyList<ExcelValidationResult> validationResults)
        {
            // Only Error severity makes the export fail; warnings or lower severities still count
            // as success. An empty list yields true, since All over no items is true.
            this.IsSuccess = validationResults.All(result => result.Severity != Enums.ExcelValidationMessageSeverity.Error);
            // The list is kept as passed, not copied, so later changes by the caller show through.
            this.ValidationResults = validationResults;
            this.Model = model;
        }

        /// <summary>
        /// Gets a value indicating whether this result is a <c>success</c> or <c>not</c>.
        /// </summary>
        public bool IsSuccess { get; }

        /// <summary>
        /// Gets a value indicating the underlying <see cref="ExcelModel"/>
        /// </summary>
        public ExcelModel Model { get; }

        /// <summary>
        /// Gets a read-only collection of <see cref="ExcelValidationResult"/>.
        /// </summary>
        public IReadOnlyList<ExcelValidationResult> ValidationResults { get; }
    }
}
