using GARVEREN.DataAccess.Models.Interfaces;

namespace GARVEREN.DataAccess.Implementation.Readers.Infrastructure
{
    /// <summary>
    /// A simple implementation of a dummy <see cref="IExcelModuleObject"/> that gets usued to constuct a hierarchical tree 
    /// structure of all available Excel sheets in the proper order inside the ExcelWorkbookReader
    /// </summary>
    internal sealed class ExcelWorksheetIdentifier : IExcelModuleObject
    {
        public ExcelWorksheetIdentifier(string name)
        {
            this.ObjectGrouping = name;
            // The sheet name is placed in quotes within the display name, while the grouping keeps
            // the raw name to match objects on that sheet.
            this.ObjectName = "Sheet: '" + name + "'";
            // A sheet node points to no cell, so it has no cell identifier.
            this.ObjectIdentifier = null;
        }

        /// <summary>
        /// Gets or sets the 1-based row number of this Excel object
        /// </summary>
        public int RowNumber { get; set; }

        /// <summary>
        /// Gets or sets a logical grouping of similarly-typed results in the Excel file. This is the sheet name in Excel.
        /// </summary>
        public string ObjectGrouping { get; set; }

        /// <summary>
        /// Gets or sets the name of the object in the Excel file.
        /// </summary>
        public string ObjectName { get; set; }

        /// <summary>
        /// Gets or sets a string indication of where exactly (which cell) in the Excel document, an exception occured while
        /// reading this object. This is redundant with <see cref="RowNumber"/>, but removes the need to do string parsing anywhere
        /// else. Eg: "Materials!H15"
        /// </summary>
        public string ObjectIdentifier { get; set; }
    }
}
