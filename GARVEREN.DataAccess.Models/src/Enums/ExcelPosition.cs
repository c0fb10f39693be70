/*
 * Selects Begin (0), End (1) or Both (2).
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelPosition
    {
        Begin,
        End,
        Both
    }
}
