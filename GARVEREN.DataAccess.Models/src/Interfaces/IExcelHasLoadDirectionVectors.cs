/*
 * Extends the single-vector load with a second direction vector and an optional curve
 * distribution. It also adds two further optional magnitudes, Value1 and Value2, alongside the
 * inherited Value.
 */
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelHasLoadDirectionVectors<TValue> : IExcelHasLoadDirectionVector<TValue>
        where TValue : struct, IQuantity
    {
        ExcelLoadDirectionVector<TValue> DirectionVector2 { get; set; }

        ExcelCurveDistribution? Distribution { get; set; }

        TValue? Value1 { get; set; }

        TValue? Value2 { get; set; }
    }
}
