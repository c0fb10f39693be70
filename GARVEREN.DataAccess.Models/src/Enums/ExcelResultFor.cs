/*
 * What a result belongs to; Unknown is 0, so an unset value reads Unknown.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelResultFor
    {
        Unknown,
        LoadCase,
		LoadCombination
    }
}
