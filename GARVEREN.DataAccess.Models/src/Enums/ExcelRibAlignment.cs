/*
 * Rib alignment: Bottom is 0, Centre is 1 and Top is 2, the same numbering as
 * ExcelMember2DAlignment.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelRibAlignment
    {
        Bottom,
        Centre,
        Top
    }
}
