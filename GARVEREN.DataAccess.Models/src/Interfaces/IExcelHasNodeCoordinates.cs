/*
 * Node coordinates as three arrays of nullable UnitsNet lengths, one per axis.
 */
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelHasNodeCoordinates
    {
        Length?[] CoordinatesX { get; set; }

        Length?[] CoordinatesY { get; set; }

        Length?[] CoordinatesZ { get; set; }
    }
}
