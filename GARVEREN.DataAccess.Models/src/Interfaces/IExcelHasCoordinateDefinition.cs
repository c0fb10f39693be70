/*
 * Exposes an optional coordinate definition; it may be null.
 */
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelHasCoordinateDefinition
    {
        ExcelCoordinateDefinition? CoordinateDefinition { get; set; }
    }
}
