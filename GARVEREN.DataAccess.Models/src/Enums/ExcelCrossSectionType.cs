/*
 * Five cross-section kinds, numbered 0 to 4 in declaration order.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelCrossSectionType
    {
        Parametric = 0,
        Manufactured = 1,
        Combination = 2,
        General = 3,
        Compound = 4
    }
}
