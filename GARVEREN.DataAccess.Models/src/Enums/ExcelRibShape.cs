/*
 * Rib shapes TSym to TNonSym are 0 to 3, and Automatic is 4.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelRibShape
    {
        TSym,
        LRight,
        LLeft,
        TNonSym,
        Automatic
    }
}
