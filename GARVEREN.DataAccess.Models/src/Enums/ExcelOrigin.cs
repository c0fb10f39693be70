/*
 * Reference end for a position: FromStart is 0 and the default, and FromEnd is 1.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelOrigin
    {
        FromStart,
        FromEnd
    }
}
