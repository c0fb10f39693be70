/*
 * Whether a coordinate is Relative (0) or Absolute (1).
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelCoordinateDefinition
    {
        Relative = 0,
        Absolute = 1
    }
}
