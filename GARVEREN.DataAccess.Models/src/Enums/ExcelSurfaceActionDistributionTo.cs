/*
 * Surface action distribution direction: OneWayX is 0, OneWayY is 1 and TwoWay is 2.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelSurfaceActionDistributionTo
    {
        OneWayX,
        OneWayY,
        TwoWay,
    }
}
