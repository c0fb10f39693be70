namespace GARVEREN.DataAccess.Models
{
    /// <summary>
    /// Empty <see cref="ExcelModuleObject"/> implementation, that gets used during validation to identify non <c>Excel</c> specific errors, like missing columns.
    /// </summary>
    public sealed class ExcelWorkbookIdentifier : ExcelModuleObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelWorkbookIdentifier"/> class.
        /// </summary>
        public ExcelWorkbookIdentifier()
        {
            // The fixed "Workbook" values make workbook-level issues, such as missing columns,
            // group under their own heading in the formatted report.
            this.ObjectGrouping = "Workbook";
            this.ObjectIdentifier = "Workbook";
            this.ObjectName = "Workbook";
        }
    }
}
