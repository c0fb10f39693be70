/*
 * Builds the ERR_INVALID_REF error for a field whose value points to a Name entry on another
 * worksheet that was not found. A blank subValue gives "it could not be found"; otherwise the
 * missing subValue is quoted.
 */
namespace GARVEREN.DataAccess.Validation.Messages
{
    internal sealed class ExcelReferenceErrorMessage : ExcelValidationMessageBase
    {
        /// <inheritdoc />
        public ExcelReferenceErrorMessage(string fieldName, object value, string destinationWorksheetName, string subValue)
            : base(fieldName, $"The field '{fieldName}' with value '{value}' references an entry on the '{destinationWorksheetName}' sheet in the 'Name' column, but {(string.IsNullOrWhiteSpace(subValue) ? "it could not be found." : $"value '{subValue}' could not be found.")}", "ERR_INVALID_REF")
        {
        }
    }
}
