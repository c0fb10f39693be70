/*
 * Coordinate system choice, with Global at 0 and Local at 1.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelCoordinateSystem
    {
        Global = 0,
        Local = 1
    }
}
