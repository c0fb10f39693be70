/*
 * Sign of the local Z direction; Positive is 0 and therefore the default.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelLocalZDirection
    {
        Positive,
        Negative
    }
}
