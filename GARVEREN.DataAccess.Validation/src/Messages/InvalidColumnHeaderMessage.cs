/*
 * Reports a column header that was not recognized and was skipped, keyed on that header.
 */
namespace GARVEREN.DataAccess.Validation.Messages
{
    internal sealed class InvalidColumnHeaderMessage : ExcelValidationMessageBase
    {
        /// <inheritdoc />
        public InvalidColumnHeaderMessage(string fieldName)
            : base(fieldName, $"The column '{fieldName}' was not recognized as an property for import and has been skipped.", "InvalidColumnHeaderValidator")
        {
        }
    }
}
