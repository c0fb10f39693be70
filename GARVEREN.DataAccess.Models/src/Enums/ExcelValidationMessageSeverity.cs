/*
 * Severity levels: Error is 0, Warning is 1 and Info is 2, so the default value is Error.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelValidationMessageSeverity
    {
        Error,
        Warning,
        Info
    }
}
