/*
 * Adds a read-only Name to the row and naming data of IExcelModuleObject.
 */
namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelHasUniqueName : IExcelModuleObject
    {
        string Name { get; }
    }
}
