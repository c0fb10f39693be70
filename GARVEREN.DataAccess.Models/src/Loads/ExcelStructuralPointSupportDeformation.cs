using GARVEREN.DataAccess.Models.Enums;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Loads
{
    /// <summary>
    /// TORTETRA raw serialized type for point support deformations.
    /// </summary>
    public sealed class ExcelStructuralPointSupportDeformation : ExcelObjectBase
    {
        /// <summary>
        /// Gets or sets the point support this deformation applies to.
        /// </summary>
        public string PointSupport { get; set; }

        /// <summary>
        /// Gets or sets the load case this load relates to.
        /// </summary>
        public string LoadCase { get; set; }

        /// <summary>
        /// Gets or sets the direction of the deformation.
        /// </summary>
        public ExcelDeformationDirection? Direction { get; set; }

        /// <summary>
        /// Gets or sets the translation value.
        /// </summary>
        public Length? Translation { get; set; }

        /// <summary>
        /// Gets or sets the rotation value.
        /// </summary>
        public Angle? Rotation { get; set; }
    }
}
