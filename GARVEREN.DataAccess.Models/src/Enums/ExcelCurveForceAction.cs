/*
 * Where a curve force acts, from OnBeam at 0 to OnInternalEdge at 5.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelCurveForceAction
    {
        OnBeam = 0,
        OnEdge = 1,
        OnRib = 2,
        OnSubregionEdge = 3,
        OnOpeningEdge = 4,
        OnInternalEdge = 5
    }
}
