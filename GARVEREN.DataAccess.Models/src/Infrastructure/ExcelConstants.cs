using System;
using System.Collections.Generic;

namespace GARVEREN.DataAccess.Models.Infrastructure
{
    /// <summary>
    /// Constants of the workbook format.
    /// </summary>
    public static class ExcelConstants
    {
        /// <summary>
        /// Every workbook format version this library reads and writes, ascending: the first is the oldest,
        /// the last the newest.
        /// </summary>
        public static readonly IReadOnlyList<Version> SupportedGarverenVersions = new[]
        {
            new Version(1, 0, 0), new Version(1, 0, 1), new Version(1, 0, 2), new Version(1, 0, 3), new Version(1, 0, 4),
            new Version(1, 0, 5), new Version(1, 0, 6), new Version(1, 0, 7), new Version(1, 0, 8), new Version(1, 0, 9),
            new Version(1, 1, 0), new Version(2, 0, 0), new Version(2, 1, 0), new Version(2, 2, 0), new Version(2, 3, 0)
        };

        /// <summary>
        /// Absolute tolerance under which two doubles count as equal.
        /// </summary>
        public const double DoubleComparisonDelta = 1e-6;

        /// <summary>
        /// The rows and columns one Excel worksheet holds.
        /// </summary>
        public const int WorksheetRowLimit = 1048576;
        public const int WorksheetColumnLimit = 16384;
    }
}
