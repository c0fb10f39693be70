/*
 * Moment axis selector: Mx is 0, My is 1 and Mz is 2.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelMomentDirection
    {
        Mx,
        My,
        Mz
    }
}
