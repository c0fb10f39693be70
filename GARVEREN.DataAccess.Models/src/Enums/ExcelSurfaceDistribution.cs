/*
 * Surface distribution modes: Uniform is 0 and the default, followed by DirectionX, DirectionY and
 * DirectionXY.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelSurfaceDistribution
    {
        Uniform,
        DirectionX,
        DirectionY,
        DirectionXY
    }
}
