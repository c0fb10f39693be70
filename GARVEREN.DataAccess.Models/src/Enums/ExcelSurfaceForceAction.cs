/*
 * Surface force targets: On2DMember is 0, On2DMemberRegion is 1 and On2DMemberDistribution is 2.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelSurfaceForceAction
    {
        On2DMember,
        On2DMemberRegion,
        On2DMemberDistribution
    }
}
