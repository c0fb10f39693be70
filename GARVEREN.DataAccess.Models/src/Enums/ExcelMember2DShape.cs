/*
 * 2D member geometry is Flat (0, the default) or Curved (1).
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelMember2DShape
    {
        Flat,
        Curved
    }
}
