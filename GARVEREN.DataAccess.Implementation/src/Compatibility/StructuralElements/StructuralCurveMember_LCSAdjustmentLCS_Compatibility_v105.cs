/*
 * Converts the LCSAdjustmentLCS value of structural curve members as it crosses versions, turning
 * Standard into VectorY and passing null and other values through unchanged. All four import and
 * export hooks share GetReturnValue, so the direction of conversion makes no difference.
 */
using System.Linq;

using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Implementation.Compatibility.StructuralElements
{
    internal sealed class StructuralCurveMember_LCSAdjustmentLCS_Compatibility_v105 : BaseExcelObjectPropertyCompatibility<ExcelStructuralCurveMember, ExcelCurveLCSType?>
    {
        public override string PropertyName => "LCSAdjustmentLCS";
        public override System.Version CompatibleWith => new System.Version(1, 0, 0);
        /// <summary>
        /// Upper bound is the first entry of SupportedGarverenVersions.
        /// </summary>
        public override System.Version MaximumVersion => ExcelConstants.SupportedGarverenVersions.First();
        private ExcelCurveLCSType? GetReturnValue(object value)
        {
            // Null must be handled first, because unboxing null to the enum would throw.
            if (object.Equals(null, value))
                return null;

            // The value must be a boxed ExcelCurveLCSType or its underlying integer type, or the
            // cast throws.
            var valueAsType = (ExcelCurveLCSType)value;
            // For example, Standard yields VectorY, while VectorY or any other value is returned
            // as given.
            return (valueAsType == ExcelCurveLCSType.Standard) ? ExcelCurveLCSType.VectorY : valueAsType;
        }
        protected override ExcelCurveLCSType? ImportDowngrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
            => GetReturnValue(value);

        protected override ExcelCurveLCSType? ImportUpgrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
            => GetReturnValue(value);

        protected override ExcelCurveLCSType? ExportDowngrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
            => GetReturnValue(value);

        /// <summary>
        /// Each of the four overrides delegates to the same mapping.
        /// </summary>
        protected override ExcelCurveLCSType? ExportUpgrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
            => GetReturnValue(value);
    }
}
