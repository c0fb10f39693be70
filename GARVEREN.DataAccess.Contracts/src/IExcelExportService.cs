namespace GARVEREN.DataAccess.Contracts
{
    using System;
    using System.IO;

    using GARVEREN.DataAccess.Models;
    using GARVEREN.DataAccess.Models.Enums;

    /// <summary>
    /// Public entry point for export; every overload returns an ExcelExportResult telling whether a
    /// version conversion happened.
    /// </summary>
    public interface IExcelExportService
    {
        /// <summary>
        /// Exports the specified model to a stream, assumes the Excel version of <see cref="ExcelModel.Version"/>.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="model">The model.</param>
        /// <returns>Whether there was a conversion to the specified version.</returns>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="stream"/> or <paramref name="model"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///     <paramref name="stream" /> is not writable.
        /// </exception>
        ExcelExportResult Export(Stream stream, ExcelModel model);

        /// <summary>
        /// Exports the specified model to a stream, assumes the Excel version
        /// from <paramref name="targetVersion"/>.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="model">The model.</param>
        /// <param name="targetVersion">The target version.</param>
        /// <returns>Whether there was a conversion to the specified version.</returns>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="stream"/> or <paramref name="model"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///     <paramref name="stream" /> is not writable.
        /// </exception>
        ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion);

        /// <summary>
        /// Exports the specified model to a stream, with all the versions specified.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="model">The model.</param>
        /// <param name="targetVersion">The target version.</param>
        /// <param name="sourceVersion">The source version.</param>
        /// <returns>Whether there was conversion between <paramref name="targetVersion"/> and <paramref name="sourceVersion"/>.</returns>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="stream" />, <paramref name="targetVersion"/>,
        ///     <paramref name="sourceVersion"/> or <paramref name="model" />
        ///     is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///     <paramref name="stream" /> is not writable.
        /// </exception>
        ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion);

        /// <summary>
        /// Exports the specified model to a stream, with all the versions specified.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="model">The model.</param>
        /// <param name="targetVersion">The target version.</param>
        /// <param name="sourceVersion">The source version.</param>
        /// <param name="validity">The validity checks to perform.</param>
        /// <returns>Whether there was conversion between <paramref name="targetVersion"/> and <paramref name="sourceVersion"/>.</returns>
        /// <exception cref="ArgumentNullException">
        ///     <paramref name="stream"/>, <paramref name="targetVersion"/>,
        ///     <paramref name="sourceVersion"/> or <paramref name="model"/>
        ///     is <c>null</c>.
        /// </exception>
        /// <exception cref="ArgumentException">
        ///     <paramref name="stream"/> is not writable.
        /// </exception>
        ExcelExportResult Export(Stream stream, ExcelModel model, Version targetVersion, Version sourceVersion, ExcelModelValidity validity);
    }
}
