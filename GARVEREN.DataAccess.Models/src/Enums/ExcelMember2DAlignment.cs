/*
 * 2D member alignment: Bottom is 0, Centre is 1 and Top is 2.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelMember2DAlignment
    {
        Bottom,
        Centre,
        Top
    }
}
