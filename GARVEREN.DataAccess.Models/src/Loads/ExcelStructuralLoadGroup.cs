using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for load groups.
    /// </summary>
    public sealed class ExcelStructuralLoadGroup : ExcelObjectBase
    {
        /// <summary>
        /// Gets or sets the load group type.
        /// </summary>
        public ExcelLoadGroupType? LoadGroupType { get; set; }

        /// <summary>
        /// Gets or sets the load relation.
        /// </summary>
        public ExcelRelation? Relation { get; set; }

        /// <summary>
        /// Gets or sets the load type.
        /// </summary>
        public ExcelFlexibleEnum<ExcelLoad> Load { get; set; }
    }
}
