namespace GARVEREN.DataAccess.Contracts
{
    using System;
    using System.IO;

    using GARVEREN.DataAccess.Models;

    /// <summary>
    /// Public entry point for import; the returned model is always converted to a single version
    /// rather than left at the file's version.
    /// </summary>
    public interface IExcelImportService
    {
        /// <summary>
        /// Imports the file located in <paramref name="stream"/>, into an <see cref="ExcelModel"/> of <c>Version</c> <see cref="Constants.LatestVersion"/>.
        /// </summary>
        /// <param name="stream">The stream where input file is located.</param>
        /// <returns><see cref="ExcelModel"/> containing the data loaded from the file, converted into <c>Version</c> <see cref="Constants.LatestVersion"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="stream"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException"><paramref name="stream"/> is not readable.</exception>
        ExcelModel Import(Stream stream);

        /// <summary>
        /// Imports the file located in <paramref name="stream"/>, into an <see cref="ExcelModel"/> with <c>Version</c> <paramref name="targetVersion"/>.
        /// </summary>
        /// <param name="stream">The stream where input file is located.</param>
        /// <param name="targetVersion">The target version of the returned <see cref="ExcelModel"/>.</param>
        /// <returns><see cref="ExcelModel"/> containing the data loaded from the file, converted into <c>Version</c> <paramref name="targetVersion"/>.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="stream"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException"><paramref name="stream"/> is not readable.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="targetVersion"/> is <c>null</c>.</exception>
        ExcelModel Import(Stream stream, Version targetVersion);
    }
}
