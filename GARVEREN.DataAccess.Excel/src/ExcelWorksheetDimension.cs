/*
 * Holds the first and last row and column of a worksheet's used range and derives the row and
 * column counts from them, treating a pair of zero bounds as empty.
 */
using System;

namespace GARVEREN.DataAccess.Excel
{
    internal sealed class ExcelWorksheetDimension
    {
        public Int32 StartRow { get; set; }
        public Int32 EndRow { get; set; }
        public Int32 StartColumn { get; set; }
        public Int32 EndColumn { get; set; }

        public Int32 Rows
        {
            get
            {
                // Both bounds at zero mean an empty sheet. Otherwise the count is inclusive: rows
                // 2 to 5 give 4, and reversed bounds give the same count through Math.Abs.
                if (StartRow == 0 && EndRow == 0)
                {
                    return 0;
                }
                return Math.Abs(EndRow - StartRow) + 1;
            }
        }
        public Int32 Columns
        {
            get
            {
                if (StartColumn == 0 && EndColumn == 0)
                {
                    return 0;
                }
                return Math.Abs(EndColumn - StartColumn) + 1;
            }
        }
    }
}
