/*
 * Two location modes: Length is 0 and the default, and Projection is 1.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelLocation
    {
        Length,
        Projection
    }
}
