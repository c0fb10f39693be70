/*
 * Action classification with three values: Permanent 0, Variable 1, Accidental 2.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelActionType
    {
        Permanent = 0,
        Variable = 1,
        Accidental = 2
    }
}
