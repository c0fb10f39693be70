/*
 * Relation kinds: Standard is 0 and the default, Exclusive is 1 and Together is 2.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelRelation
    {
        Standard,
        Exclusive,
        Together
    }
}
