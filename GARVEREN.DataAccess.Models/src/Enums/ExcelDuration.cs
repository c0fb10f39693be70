/*
 * Load duration, from Long at 0 to Instantaneous at 3.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelDuration
    {
        Long = 0,
        Medium = 1,
        Short = 2,
        Instantaneous = 3
    }
}
