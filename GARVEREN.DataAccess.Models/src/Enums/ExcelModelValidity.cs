/*
 * Two options: AllowValid is 0 and the default, and AllowInvalid is 1.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelModelValidity
    {
        AllowValid,
        AllowInvalid
    }
}
