namespace GARVEREN.DataAccess.Implementation.Readers.Infrastructure
{
    /// <summary>
    /// Indicates the status of a row. Used while reading rows from Excel. A row might be invalid, empty or whatever
    /// </summary>
    internal sealed class RowStatus
    {
        /// <summary>
        /// Instantiates a new instance of <see cref="RowStatus"/>
        /// </summary>
        /// <param name="isValid">Value indicating whether or not the contents of the Excel row is valid</param>
        /// <param name="isEmpty">Value indicating whether or not the Excel row is completely empty</param>
        public RowStatus(bool isValid = true, bool isEmpty = false)
        {
            // The defaults describe a valid, non-empty row, which is the neutral starting point
            // for combining with ModifyValues.
            this.IsValid = isValid;
            this.IsEmpty = isEmpty;
        }

        /// <summary>
        /// Gets a value indicating whether or not the contents of the Excel row are valid
        /// </summary>
        public bool IsValid { get; private set; }

        /// <summary>
        /// Gets a value indicating whether or not the Excel row is completely empty
        /// </summary>
        public bool IsEmpty { get; private set; }

        /// <summary>
        /// Modifies the <see cref="IsValid"/> and <see cref="IsEmpty"/> values
        /// </summary>
        /// <param name="otherStatus">THe other status to modify values from</param>
        public void ModifyValues(RowStatus otherStatus)
        {
            // Row statuses combine with AND: a row is valid only if every part is valid, and empty
            // only if every part is empty.
            this.IsValid = this.IsValid && otherStatus.IsValid;
            this.IsEmpty = this.IsEmpty && otherStatus.IsEmpty;
        }
    }
}
