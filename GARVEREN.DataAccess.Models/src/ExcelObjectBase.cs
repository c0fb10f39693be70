using System;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.Infrastructure.Exceptions;

namespace GARVEREN.DataAccess.Models
{
    /// <summary>
    /// Base implementation of a general <see cref="IExcelObject"/>.
    /// </summary>
    public abstract class ExcelObjectBase : ExcelModuleObject, IExcelObject
    {
        #region Implementation of IExcelObject

        /// <summary>
        /// Gets or sets the name of this object.
        /// </summary>
        [Column(PropertyName = nameof(ObjectName))]
        public string Name
        {
            // Name and ObjectName share one value, so setting either changes both.
            get => this.ObjectName;
            set => this.ObjectName = value;
        }

        /// <summary>
        /// Gets or sets the identifier for this object.
        /// </summary>
        [Column(Header = "ID", PropertyName = nameof(Id))]
        public Guid Id { get;set; }

        /// <summary>
        /// Gets the identifier for this object that is defined on the property type.
        /// </summary>
        /// <exception cref="StructuralAnalysisFormatException">Certain cases the object identifier is not settable, thus this property can only get the value. That case will be wrapped into a <see cref="StructuralAnalysisFormatException"/>.</exception>
        public override string ObjectIdentifier
        {
            // Information objects are identified only by their row number, so the grouping and
            // name are not part of the identifier.
            get => $"Row #{this.RowNumber}";
            // The setter always throws, so any mapping code that assigns ObjectIdentifier must
            // skip types derived from this class.
            set => throw new StructuralAnalysisFormatException(new NotSupportedException("Setting object identifier is not supported IExcelObject"));
        }

        #endregion
    }
}
