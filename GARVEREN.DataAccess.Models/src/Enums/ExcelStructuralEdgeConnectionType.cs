/*
 * Four edge kinds an edge connection can lie on, numbered 0 to 3.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelStructuralEdgeConnectionType
    {
        OnEdge,
        OnSubregionEdge,
        OnOpeningEdge,
        OnInternalEdge
    }
}
