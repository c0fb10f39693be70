/*
 * Unit system choice: Metric is 0 and the default, and Imperial is 1.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelSystemOfUnits
    {
        Metric,
        Imperial
    }
}
