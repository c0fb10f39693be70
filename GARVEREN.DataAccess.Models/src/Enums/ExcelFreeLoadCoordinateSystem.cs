/*
 * Free load coordinate system: Global, Local or MemberLCS, numbered 0 to 2.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelFreeLoadCoordinateSystem
    {
        Global = 0,
        Local = 1,
        MemberLCS = 2
    }
}
