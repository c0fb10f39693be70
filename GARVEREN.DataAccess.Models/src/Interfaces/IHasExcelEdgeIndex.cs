/*
 * Optional integer edge index; the value may be null.
 */
namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IHasExcelEdgeIndex
    {
        int? Edge { get; set; }
    }
}
