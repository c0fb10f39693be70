/*
 * Reports a column header that matched the header defined for versionForHeaderInFile instead of
 * the header for the target version. The message names headerForVersion as the correct header, and
 * the error code is the class name.
 */
using System;

namespace GARVEREN.DataAccess.Validation.Messages
{
    internal sealed class IncorrectColumnHeaderMessage : ExcelValidationMessageBase
    {
        /// <inheritdoc />
        public IncorrectColumnHeaderMessage(string headerInFile, Version versionForHeaderInFile, string headerForVersion, Version version)
            : base(headerInFile, $"The column '{headerInFile}' was not correct for GARVEREN version '{version}'. It was matched with the header defined in version '{versionForHeaderInFile}'. The correct header should be '{headerForVersion}'", nameof(IncorrectColumnHeaderMessage))
        {
        }
    }
}
