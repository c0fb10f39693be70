/*
 * Direction of an action: one of the X, Y, Z axes, or Vector.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelActionDirection
    {
        X = 0,
        Y = 1,
        Z = 2,
        Vector = 3
    }
}
