using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes;
using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for surface action distributions.
    /// </summary>
    public sealed class ExcelStructuralSurfaceActionDistribution : ExcelObjectBase
    {
        /// <summary>
        /// Gets or sets the distribution type.
        /// </summary>
        public ExcelSurfaceActionDistributionType? Type { get; set; }

        /// <summary>
        /// Gets or sets the nodes the nodal action is applied on.
        /// </summary>
        public string[] Nodes { get; set; }

        /// <summary>
        /// Gets or sets the edge shapes the line action is applied on.
        /// </summary>
        public ExcelCurveShape[] Edges { get; set; }

        /// <summary>
        /// Gets or sets the structural surface region the distribution is applied on.
        /// </summary>
        public string Layer { get; set; }

        /// <summary>
        /// Gets or sets the local coordinate system the translations and rotation are relative to.
        /// </summary>
        public ExcelMember2DLCSType? LCSAdjustmentLCS { get; set; }

        /// <summary>
        /// Gets or sets the value for LCS-relative translation.
        /// </summary>
        public Length? LCSAdjustmentX { get; set; }

        /// <summary>
        /// Gets or sets the value for LCS-relative translation.
        /// </summary>
        public Length? LCSAdjustmentY { get; set; }

        /// <summary>
        /// Gets or sets the value for LCS-relative translation.
        /// </summary>
        public Length? LCSAdjustmentZ { get; set; }

        /// <summary>
        /// Gets or sets the value for LCS-relative rotation.
        /// </summary>
        public Angle LCSAdjustmentRotation { get; set; }

        /// <summary>
        /// Gets or sets the object type the distribution is applied to.
        /// </summary>
        public ExcelSurfaceActionDistributionTo? DistributionTo { get; set; }

        /// <summary>
        /// Gets or sets the names of members the action is applied on.
        /// </summary>
        public string[] Members1D { get; set; }
    }
}
