using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Models
{
    /// <summary>
    /// Serves as a container for all Excel model information like mapped <see cref="IExcelModuleObject"/>'s or errors that happened during the mapping process.
    /// </summary>
    public sealed class ExcelModel
    {
        private readonly List<IExcelModuleObject> objects;

        private readonly List<ExcelValidationResult> validationErrors;

        /// <summary>
        /// This constructor leaves both lists null, so Objects and ValidationErrors return null for
        /// an instance built this way.
        /// </summary>
        internal ExcelModel()
        {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ExcelModel"/> class.
        /// </summary>
        /// <param name="objects">Collection of objects that were mapped from Excel row information.</param>
        /// <param name="errors">Any occurred errors during the mapping or validation process.</param>
        /// <param name="systemOfUnits">The system of units used for the numerical data.</param>
        /// <exception cref="ArgumentNullException">Thrown if objects or errors are null.</exception>
        /// <exception cref="InvalidEnumArgumentException">Thrown if the provided <paramref name="systemOfUnits"/> is not defined.</exception>
        public ExcelModel(
            IReadOnlyCollection<IExcelModuleObject> objects,
            IReadOnlyCollection<ExcelValidationResult> errors,
            ExcelSystemOfUnits systemOfUnits)
        {
            // Both collections must be non-null; an empty collection is accepted.
            Guard.IsNotNull(objects, nameof(objects));
            Guard.IsNotNull(errors, nameof(errors));
            // Rejects enum values that are not defined members, such as casts of arbitrary
            // integers.
            Guard.IsDefined(systemOfUnits, nameof(systemOfUnits));

            // Copies are taken so later changes to the caller's collections do not reach this
            // model, and the read-only properties expose these copies.
            this.objects = objects.ToList();
            this.validationErrors = errors.ToList();
            this.SystemOfUnits = systemOfUnits;
        }

        /// <summary>
        /// Gets a read-only collection of mapped <see cref="IExcelObject"/> based on the content of an <c>.xlsx</c> file.
        /// </summary>
        public IReadOnlyList<IExcelModuleObject> Objects => this.objects;

        /// <summary>
        /// Gets a read-only collection of occurred errors during the mapping or validation process.
        /// </summary>
        public IReadOnlyList<ExcelValidationResult> ValidationErrors => this.validationErrors;

        /// <summary>
        /// Gets the system of units that the model was extracted from.
        /// </summary>
        public ExcelSystemOfUnits SystemOfUnits { get; }

        /// <summary>
        /// Gets or sets a value indicating the original export version of the GARVEREN file that this Excel Model was extracted from.
        /// </summary>
        public System.Version OriginalVersion { get; set; }
    }
}
