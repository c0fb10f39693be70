/*
 * Targets of a surface action distribution: Nodes is 0, Edges is 1 and BeamsAndEdges is 2.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelSurfaceActionDistributionType
    {
        Nodes,
        Edges,
        BeamsAndEdges,
    }
}
