using GARVEREN.DataAccess.Models.Enums;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Subtypes
{
    /// <summary>
    /// Holds up to three thickness values, each paired with a point name as text, together with how
    /// the thickness is distributed.
    /// </summary>
    public sealed class ExcelMemberThickness
    {
        /// <summary>
        /// Gets or sets the distribution of the thickness.
        /// </summary>
        public ExcelSurfaceDistributionVarying? Distribution { get; set; }

        /// <summary>
        /// Gets or sets the thickness relevant for design and peroformance calculation.
        /// </summary>
        public Length? ThicknessFirst { get; set; }
        /// <summary>
        /// Names the point where ThicknessFirst applies.
        /// </summary>
        public string PointFirst { get; set; }

        /// <summary>
        /// Gets or sets the thickness relevant for design and peroformance calculation.
        /// </summary>
        public Length? ThicknessSecond { get; set; }
        /// <summary>
        /// Names the point where ThicknessSecond applies.
        /// </summary>
        public string PointSecond { get; set; }

        /// <summary>
        /// Gets or sets the thickness relevant for design and peroformance calculation.
        /// </summary>
        public Length? ThicknessThird { get; set; }
        /// <summary>
        /// Names the point where ThicknessThird applies.
        /// </summary>
        public string PointThird { get; set; }
    }
}
