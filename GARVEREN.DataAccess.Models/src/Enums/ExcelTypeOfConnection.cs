/*
 * Four connection kinds numbered 0 to 3; FullShearConnection is the default.
 */
namespace GARVEREN.DataAccess.Models.Enums
{
    public enum ExcelTypeOfConnection
    {
        FullShearConnection,
        PartialShearConnection,
        WithoutCompositeAction,
        UserDefinedEccentricity
    }
}
