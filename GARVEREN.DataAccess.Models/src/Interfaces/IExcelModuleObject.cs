/*
 * Common row data: an integer row number plus grouping, name and identifier strings.
 */
namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelModuleObject
    {
        int RowNumber { get; set; }

        string ObjectGrouping { get; set; }

        string ObjectName { get; set; }

        string ObjectIdentifier { get; set; }
    }
}
