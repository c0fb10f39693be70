/*
 * Upgrades a structural cross-section's form code to the v1.0.6 scheme. The same routine runs
 * whether the value is imported or exported, and the unit system is not used in either direction.
 * Only manufactured or combination cross-sections get a converted code; every other cross-section
 * type yields null.
 */
using System;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Libraries;

namespace GARVEREN.DataAccess.Implementation.Compatibility.Libraries
{
    /// <summary>
    /// Defines the Form compatibility for <see cref="ExcelStructuralCrossSection.FormCode"/> for v1.0.6.
    /// </summary>
    internal sealed class StructuralCrossSection_FormCode_Compatibility_v106 : StructuralCrossSection_FormCode_BaseCompatibility
    {
        #region Constructors

        public StructuralCrossSection_FormCode_Compatibility_v106() { }

        #endregion

        public override Version CompatibleWith => new Version(1, 0, 6);


        protected override int? ImportUpgrade(ExcelStructuralCrossSection instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return UpgradeValueFromV105(instance, value);
        }

        protected override int? ExportUpgrade(ExcelStructuralCrossSection instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return UpgradeValueFromV105(instance, value);
        }

        private int? UpgradeValueFromV105(ExcelStructuralCrossSection instance, object value)
        {
            // The instance must be non-null, because its CrossSectionType is read before the value
            // is touched.
            if (instance.CrossSectionType == ExcelCrossSectionType.Manufactured || instance.CrossSectionType == ExcelCrossSectionType.Combination)
            {
                // Unboxing to int? turns a null value into null and a boxed int into its number;
                // any other boxed type, such as a long, throws InvalidCastException.
                return Getv106FormCode((int?) value);
            }

            return null;
        }
    }
}
