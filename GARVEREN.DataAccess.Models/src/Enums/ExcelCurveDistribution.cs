/*
 * Curve load distribution, either Uniform at 0 or Trapezoidal at 1.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelCurveDistribution
    {
        Uniform = 0,
        Trapezoidal = 1
    }
}
