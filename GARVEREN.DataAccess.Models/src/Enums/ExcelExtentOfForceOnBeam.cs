/*
 * Extent of a beam force, either Full at 0 or Span at 1.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelExtentOfForceOnBeam
    {
        Full = 0,
        Span = 1
    }
}
