/*
 * Where a result lies; Unknown is 0, so an unset value reads Unknown.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelResultOn
    {
        Unknown,
        OnBeam,
        OnRib,
        OnEdge
    }
}
