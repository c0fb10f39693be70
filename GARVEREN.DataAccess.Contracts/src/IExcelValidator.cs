namespace GARVEREN.DataAccess.Contracts
{
    using System;

    using GARVEREN.DataAccess.Models;

    /// <summary>
    /// Checks a model against the source and target versions before data moves in either direction.
    /// </summary>
    public interface IExcelValidator
    {
        /// <summary>
        /// Validates the specified <paramref name="model" /> for the specified version.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="targetVersion">The target version. If null the lastest version will be used.</param>
        /// <param name="sourceVersion">The source version. If null the model version will be used.</param>
        /// <returns>a model.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="model"/> is <c>null</c></exception>
        /// <exception cref="ExcelModelConflictException"><paramref name="model"/>, <paramref name="targetVersion"/> or <paramref name="sourceVersion"/> results in unsolvable data conflicts within the Excel file</exception>
        [Obsolete("Use either ValidateForImport or ValidateForExport,  obsolete since v1.5.0")]
        ExcelModel Validate(ExcelModel model, Version targetVersion, Version sourceVersion);

        /// <summary>
        /// Validates the specified <paramref name="model" /> for export.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="targetVersion">The target version. If null the lastest version will be used.</param>
        /// <param name="sourceVersion">The source version. If null the model version will be used.</param>
        /// <returns>a model.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="model"/> is <c>null</c></exception>
        /// <exception cref="ExcelModelConflictException"><paramref name="model"/>, <paramref name="targetVersion"/> or <paramref name="sourceVersion"/> results in unsolvable data conflicts within the Excel file</exception>
        ExcelModel ValidateForExport(ExcelModel model, Version targetVersion, Version sourceVersion);

        /// <summary>
        /// Validates the specified <paramref name="model" /> for import.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="targetVersion">The target version. If null the lastest version will be used.</param>
        /// <param name="sourceVersion">The source version. If null the model version will be used.</param>
        /// <returns>a model.</returns>
        /// <exception cref="System.ArgumentNullException"><paramref name="model"/> is <c>null</c></exception>
        /// <exception cref="ExcelModelConflictException"><paramref name="model"/>, <paramref name="targetVersion"/> or <paramref name="sourceVersion"/> results in unsolvable data conflicts within the Excel file</exception>
        ExcelModel ValidateForImport(ExcelModel model, Version targetVersion, Version sourceVersion);
    }
}
