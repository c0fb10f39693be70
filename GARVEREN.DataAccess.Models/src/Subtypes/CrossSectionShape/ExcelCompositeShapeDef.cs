using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Interfaces;

namespace GARVEREN.DataAccess.Models.Subtypes.CrossSectionShape
{
    /// <summary>
    /// Holds additional information for a <c>composite shape</c>, when the <c>ProfileShape = Other</c>.
    /// </summary>
    public sealed class ExcelCompositeShapeDef : ExcelModuleObject, IExcelHasUniqueName
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelCompositeShapeDef"/> class.
        /// </summary>
        public ExcelCompositeShapeDef()
        {
            // Not really needed but used for constructing it
        }

        #region Implementation of IExcelHasUniqueName

        /// <summary>
        /// Gets or sets the unique name of the object.
        /// </summary>
        /// <remarks>This name is used for identification.</remarks>
        [Column(Header = "NAME", PropertyName = nameof(Name))]
        public string Name
        {
            // Name is the ObjectName, so the unique name also becomes the name shown in validation
            // reports.
            get => this.ObjectName;
            set => this.ObjectName = value;
        }

        #endregion

        /// <summary>
        /// Gets or sets a collection of polygon contours.
        /// </summary>
        [Column(IsMandatory = true)]
        public ExcelPolygonContour[] PolygonContours { get; set; }

        /// <summary>
        /// Gets or sets a collection of materials.
        /// </summary>
        [Column(IsMandatory = true)]
        public string[] Materials { get; set; }
    }
}
