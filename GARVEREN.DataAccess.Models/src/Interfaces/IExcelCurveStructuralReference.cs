/*
 * Curve target given as names of a member, 2D member, internal edge, rib, opening or region, plus
 * an edge index. Nothing here limits how many of them are set.
 */
namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelCurveStructuralReference : IHasExcelEdgeIndex
    {
        string Member { get; set; }

        string Member2D { get; set; }

        string InternalEdge { get; set; }

        string MemberRib { get; set; }

        string Member2DOpening { get; set; }

        string Member2DRegion { get; set; }
    }
}
