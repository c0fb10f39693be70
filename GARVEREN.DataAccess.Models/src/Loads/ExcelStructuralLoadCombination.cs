using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for load combinations.
    /// </summary>
    public sealed class ExcelStructuralLoadCombination : ExcelObjectBase
    {
        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        public ExcelLoadCaseCombinationCategory? Category { get; set; }

        /// <summary>
        /// Gets or sets the design standard.
        /// </summary>
        public ExcelLoadCaseCombinationStandard? NationalStandard { get; set; }

        /// <summary>
        /// Gets or sets the load factor values.
        /// </summary>
        public double?[] LoadFactors { get; set; }

        /// <summary>
        /// Gets or sets the load multiplier values.
        /// </summary>
        public double?[] LoadMultipliers { get; set; }

        /// <summary>
        /// Gets or sets the load cases.
        /// </summary>
        public string[] LoadCases { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public ExcelLoadCaseCombinationType? Type { get; set; }
    }
}
