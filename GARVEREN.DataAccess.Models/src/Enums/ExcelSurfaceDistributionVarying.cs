/*
 * Eight variation modes numbered 0 to 7; Constant is 0 and therefore the default.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelSurfaceDistributionVarying
    {
        Constant,
        GlobalX,
        GlobalY,
        GlobalZ,
        LocalX,
        LocalY,
        DirectionXY,
        Radial
    }
}
