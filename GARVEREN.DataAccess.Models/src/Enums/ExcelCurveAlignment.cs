/*
 * Nine alignment positions: Centre at 0, then four edges and four corners, numbered up to 8.
 */
using GARVEREN.DataAccess.Models.Attributes;

namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelCurveAlignment
    {
        Centre = 0,
        Top = 1,
        Bottom = 2,
        Left = 3,
        Right = 4,
        TopLeft = 5,
        TopRight = 6,
        BottomLeft = 7,
        BottomRight = 8,
    }
}
