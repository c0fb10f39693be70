/*
 * The numbers run opposite to declaration order, so ZVertical is 0 and is the default value.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelGlobalCoordinateSystem
    {
        XVertical = 2,
        YVertical = 1,
        ZVertical = 0,
    }
}
