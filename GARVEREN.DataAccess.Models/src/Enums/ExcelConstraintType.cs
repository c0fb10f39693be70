/*
 * Values carry implicit numbers 0 to 7 in declaration order, so reordering them changes their
 * stored numbers.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelConstraintType
    {
        Free,
        Rigid,
        Flexible,
        CompressionOnly,
        TensionOnly,
        NonLinear,
        FlexibleCompressionOnly,
        FlexibleTensionOnly,
    }
}
