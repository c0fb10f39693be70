/*
 * Reports a mismatch between the expected and found number of numbered columns sharing
 * columnBaseName. For example, expected 3 and found 2 gives "3 ... but we found 2".
 */
namespace GARVEREN.DataAccess.Validation.Messages
{
    internal sealed class IncorrectVariableColumnCountMessage : ExcelValidationMessageBase
    {
        /// <inheritdoc />
        public IncorrectVariableColumnCountMessage(string columnBaseName, int expectedColumnCount, int actualColumnCount)
            : base(columnBaseName, $"There are supposed to be {expectedColumnCount} '{columnBaseName}' columns, but we found {actualColumnCount}", "IncorrectVariableColumnCountValidator")
        {
        }
    }
}
