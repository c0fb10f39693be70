/*
 * Per-axis translation constraints, each a nullable constraint type paired with a stiffness whose
 * type the implementer chooses.
 */
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Models.Interfaces
{
    public interface IExcelHasTranslationConstraints<TUnit>
    {
        ExcelConstraintType? TranslationXType { get; set; }

        TUnit TranslationXStiffness { get; set; }

        ExcelConstraintType? TranslationYType { get; set; }

        TUnit TranslationYStiffness { get; set; }

        ExcelConstraintType? TranslationZType { get; set; }

        TUnit TranslationZStiffness { get; set; }
    }

    /// <summary>
    /// Adds a per-axis resistance. TStiffness fills the base interface's TUnit, so one implementing
    /// type serves both interfaces.
    /// </summary>
    public interface IExcelHasTranslationConstraints<TStiffness, TResistance> : IExcelHasTranslationConstraints<TStiffness>
    {
        TResistance TranslationXResistance { get; set; }

        TResistance TranslationYResistance { get; set; }

        TResistance TranslationZResistance { get; set; }
    }
}
