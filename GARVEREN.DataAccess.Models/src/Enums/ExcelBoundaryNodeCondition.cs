/*
 * Returned by DetermineBoundaryNodeCondition, where Custom covers every combination not matched
 * earlier.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelBoundaryNodeCondition
    {
        Fixed = 0,
        Hinged = 1,
        Sliding = 2,
        Custom = 3
    }
}
