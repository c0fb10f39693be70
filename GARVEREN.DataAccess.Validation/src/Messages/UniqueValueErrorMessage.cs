/*
 * Reports a field whose value repeats the one on the given row number, with code ERR_UNIQUE_VALUE.
 */
namespace GARVEREN.DataAccess.Validation.Messages
{
    internal sealed class UniqueValueErrorMessage : ExcelValidationMessageBase
    {
        /// <inheritdoc />
        public UniqueValueErrorMessage(string fieldName, object value, int rowNumber)
            : base(fieldName, $"The field '{fieldName}' with value '{value}' has the same value as on row #{rowNumber}", "ERR_UNIQUE_VALUE")
        {
        }
    }
}
