/*
 * Per-axis rotation constraints, each a nullable constraint type paired with a stiffness whose
 * type the implementer chooses.
 */
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelHasRotationConstraints<TUnit>
    {
        ExcelConstraintType? RotationXType { get; set; }

        TUnit RotationXStiffness { get; set; }

        ExcelConstraintType? RotationYType { get; set; }

        TUnit RotationYStiffness { get; set; }

        ExcelConstraintType? RotationZType { get; set; }

        TUnit RotationZStiffness { get; set; }
    }

    /// <summary>
    /// Adds a per-axis resistance. TStiffness fills the base interface's TUnit, so an implementer
    /// satisfies both shapes at once.
    /// </summary>
    public interface IExcelHasRotationConstraints<TStiffness, TResistance> : IExcelHasRotationConstraints<TStiffness>
    {
        TResistance RotationXResistance { get; set; }

        TResistance RotationYResistance { get; set; }

        TResistance RotationZResistance { get; set; }
    }
}
