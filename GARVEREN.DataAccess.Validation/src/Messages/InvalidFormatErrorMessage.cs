/*
 * Reports a field value that could not be read as expectedType, using the class name as the error
 * code.
 */
namespace GARVEREN.DataAccess.Validation.Messages
{
    internal sealed class InvalidFormatErrorMessage : ExcelValidationMessageBase
    {
        /// <inheritdoc />
        public InvalidFormatErrorMessage(string fieldName, object value, string expectedType)
            : base(fieldName, $"The field '{fieldName}' with value '{value}' could not be read as '{expectedType}'.", nameof(InvalidFormatErrorMessage))
        {
        }
    }
}
