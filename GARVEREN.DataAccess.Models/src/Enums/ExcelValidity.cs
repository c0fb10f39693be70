/*
 * Seven validity ranges numbered 0 to 6; All is 0 and the default.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelValidity
    {
        All,
        MinusZ,
        MinusZZero,
        ZZero,
        PlusZ,
        PlusZZero,
        FromTo
    }
}
