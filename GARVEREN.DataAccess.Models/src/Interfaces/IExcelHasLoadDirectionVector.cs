/*
 * A load with an optional direction, a direction vector and an optional magnitude. TValue must be
 * a UnitsNet quantity struct, so Value carries its own unit.
 */
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelHasLoadDirectionVector<TValue>
        where TValue : struct, IQuantity
    {
        ExcelActionDirection? Direction { get; set; }

        ExcelLoadDirectionVector<TValue> DirectionVector { get; set; }

        TValue? Value { get; set; }
    }
}
