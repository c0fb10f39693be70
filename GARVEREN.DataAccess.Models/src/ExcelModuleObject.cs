using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Interfaces;

namespace GARVEREN.DataAccess.Models
{
    /// <summary>
    /// Base class for all Excel module object.
    /// </summary>
    public abstract class ExcelModuleObject : IExcelModuleObject
    {
        private string objectIdentifier;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelModuleObject"/> class.
        /// </summary>
        protected ExcelModuleObject()
        {
            // The grouping is the concrete type name with the leading "Excel" removed, e.g.
            // ExcelCurveMember gives "CurveMember". Every subclass name must be at least five
            // characters long or Substring throws; the prefix itself is not checked.
            this.ObjectGrouping = this.GetType().Name.Substring("Excel".Length);
        }

        /// <summary>
        /// Gets or sets the group to which this object belongs.
        /// </summary>
        [Column(IsGroupingProperty = true)]
        public string ObjectGrouping { get; set; }

        /// <summary>
        /// Gets or sets the name of the underlying Excel data object.
        /// </summary>
        [Column]
        public string ObjectName { get; set; }

        /// <summary>
        /// Example: grouping "Node", row 12, name "N1" gives "Node - Row #12 - N1".
        /// </summary>
        private string DefaultObjectIdentifier => string.Concat(this.ObjectGrouping, " - Row #", this.RowNumber, " - ", this.ObjectName);

        #region Implementation of IExcelObject

        /// <summary>
        /// Gets or sets the identifier of this object.
        /// </summary>
        [Column(IsMandatory = false)]
        public virtual string ObjectIdentifier
        {
            // A null, empty or whitespace-only identifier falls back to the composed default, so
            // the getter never returns null.
            get => string.IsNullOrWhiteSpace(this.objectIdentifier) ? this.DefaultObjectIdentifier : this.objectIdentifier;
            set => this.objectIdentifier = value;
        }

        /// <summary>
        /// Gets or sets the row number in the Excel worksheet.
        /// </summary>
        public int RowNumber { get; set; }

        #endregion
    }
}
