/*
 * Reports unrecognized sheet names under the fixed property "Workbook", with each name quoted and
 * separated by commas. For example, A and B give "'A', 'B'", and an empty collection leaves the
 * list empty.
 */
using System.Collections.Generic;
using System.Linq;

namespace GARVEREN.DataAccess.Validation.Messages
{
    internal sealed class InvalidWorksheetNameMessage : ExcelValidationMessageBase
    {
        /// <inheritdoc />
        public InvalidWorksheetNameMessage(IReadOnlyCollection<string> notAcceptedSheetNames)
            : base("Workbook", "The sheet name was not recognized as an object for import. Please check following names: " + string.Join(", ", notAcceptedSheetNames.Select(name => $"'{name}'")), "InvalidWorksheetNameValidator")
        {
        }
    }
}
