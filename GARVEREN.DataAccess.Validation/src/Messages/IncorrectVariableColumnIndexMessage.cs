/*
 * Reports a numbered column whose index has no matching master column, keyed on the base header.
 * For example, base "Item" with index 4 asks the user to fix or remove column "Item 4".
 */
namespace GARVEREN.DataAccess.Validation.Messages
{
    internal sealed class IncorrectVariableColumnIndexMessage : ExcelValidationMessageBase
    {
        /// <inheritdoc />
        public IncorrectVariableColumnIndexMessage(string masterColumnHeader, string baseColumnHeader, int wrongIndex)
            : base(baseColumnHeader, $"Incorrect index with value {wrongIndex} in the '{baseColumnHeader}' columns. The '{masterColumnHeader}' columns do not have this index. Please correct the index of the '{baseColumnHeader} {wrongIndex}' column or remove it.", "IncorrectVariableColumnIndexValidator")
        {
        }
    }
}
