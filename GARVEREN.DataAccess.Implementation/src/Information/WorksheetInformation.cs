/*
 * Holds one worksheet region: its start and end row indexes, set once at construction, and the
 * property information found in it. The row and column limits start from ExcelConstants, but
 * callers can change them.
 */
using System;
using System.Collections.Generic;
using GARVEREN.DataAccess.Models.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Information
{
    internal sealed class WorksheetInformation
    {
        public int WorksheetRowLimit { get; set; } = ExcelConstants.WorksheetRowLimit;
        public int WorksheetColumnLimit { get; set; } = ExcelConstants.WorksheetColumnLimit;

        public WorksheetInformation(Int32 startRowIndex, Int32 endRowIndex)
        {
            Properties = new List<IPropertyInformation>();
            StartRowIndex = startRowIndex;
            EndRowIndex = endRowIndex;
        }

        public List<IPropertyInformation> Properties { get; set; }
        public Int32 StartRowIndex { get; }
        public Int32 EndRowIndex { get; }
    }
}
