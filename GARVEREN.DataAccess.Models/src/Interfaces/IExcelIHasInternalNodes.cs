/*
 * Internal nodes are referenced by name strings held in a settable array.
 */
namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelIHasInternalNodes
    {
        string[] InternalNodes { get; set; }
    }
}
