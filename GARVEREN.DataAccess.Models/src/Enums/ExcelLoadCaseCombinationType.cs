/*
 * Combination kinds: Linear is 0, Envelope is 1 and NonLinear is 2.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelLoadCaseCombinationType
    {
        Linear,
        Envelope,
        NonLinear
    }
}
