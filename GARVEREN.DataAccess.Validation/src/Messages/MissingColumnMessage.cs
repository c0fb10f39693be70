/*
 * Reports a header missing from the worksheet, with code MissingColumnValidator. The second
 * constructor adds the minVersion to maxVersion range that the column applies to.
 */
using System;

namespace GARVEREN.DataAccess.Validation.Messages
{
    internal sealed class MissingColumnMessage : ExcelValidationMessageBase
    {
        /// <inheritdoc />
        public MissingColumnMessage(string columnHeader)
            : base(columnHeader, $"The column '{columnHeader}' was not present on the worksheet.", "MissingColumnValidator")
        {
        }

        /// <inheritdoc />
        public MissingColumnMessage(string columnHeader, Version minVersion, Version maxVersion)
            : base(columnHeader, $"The column '{columnHeader}' was not present on the worksheet. This column is currently applicable to version(s) from '{minVersion}' to '{maxVersion}'", "MissingColumnValidator")
        {
        }
    }
}
