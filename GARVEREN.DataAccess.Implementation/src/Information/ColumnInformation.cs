namespace GARVEREN.DataAccess.Implementation.Information
{
    /// <summary>
    /// Describes one spreadsheet column or row position; only Header cannot be changed after
    /// construction.
    /// </summary>
    internal sealed class ColumnInformation : IColumnInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnInformation"/> class.
        /// </summary>
        /// <param name="header">The header.</param>
        /// <param name="rowOrColumnIndex">Index of the row.</param>
        /// <param name="order">The order.</param>
        /// <param name="canBeRead">The can be read.</param>
        /// <param name="canBeWritten">The can be written.</param>
        public ColumnInformation(string header, int rowOrColumnIndex, int order = 1, bool canBeRead = true, bool canBeWritten = true)
        {
            Header = header;
            RowOrColumnIndex = rowOrColumnIndex;
            Order = order;
            CanBeRead = canBeRead;
            CanBeWritten = canBeWritten;
        }

        /// <inheritdoc />
        public int RowOrColumnIndex { get; set; }

        /// <inheritdoc />
        public int Order { get; set; }

        /// <inheritdoc />
        public string Header { get; }

        /// <inheritdoc />
        public bool CanBeRead { get; set; }

        /// <inheritdoc />
        public bool CanBeWritten { get; set; }
    }
}
