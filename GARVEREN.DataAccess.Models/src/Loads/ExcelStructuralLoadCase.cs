using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for load cases.
    /// </summary>
    public sealed class ExcelStructuralLoadCase : ExcelObjectBase
    {
        /// <summary>
        /// Gets or sets the load case description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the action type.
        /// </summary>
        public ExcelActionType? ActionType { get; set; }

        /// <summary>
        /// Gets or sets the load group.
        /// </summary>
        public string LoadGroup { get; set; }

        /// <summary>
        /// Gets or sets the load case type.
        /// </summary>
        public ExcelLoadCaseType? LoadType { get; set; }

        /// <summary>
        /// Gets or sets the load duration.
        /// </summary>
        public ExcelDuration? Duration { get; set; }
    }
}
