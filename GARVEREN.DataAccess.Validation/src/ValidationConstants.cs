/*
 * Holds string keys, grouped under ValidationContextKeys, that name the unit system, target and
 * source versions, object configuration and export flag entries.
 */
namespace GARVEREN.DataAccess.Validation
{
    internal static class ValidationConstants
    {
        internal static class ValidationContextKeys
        {
            internal const string SystemOfUnits = "ExcelSystemOfUnits";

            internal const string TargetVersion = "TargetVersion";

            internal const string SourceVersion = "SourceVersion";

            internal const string ObjectConfiguration = "ObjectConfiguration";

            internal const string IsExport = "IsExport";
        }
    }
}
