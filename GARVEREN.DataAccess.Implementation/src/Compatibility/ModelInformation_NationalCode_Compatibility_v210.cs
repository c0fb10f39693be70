using System;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Implementation.Compatibility
{
    /// <summary>
    /// National code property compatibility for GARVEREN file version 2.1.0, in which real national codes were introduced.
    /// </summary>
    internal sealed class ModelInformation_NationalCode_Compatibility_v210 : BaseExcelObjectPropertyCompatibility<ExcelModelInformation, ExcelNationalCode?>
    {
        /// <summary>Gets the name of the property this compatibility is for.</summary>
        public override string PropertyName => nameof(ExcelModelInformation.NationalCode);

        /// <summary>Gets the minimum version of GARVEREN file this compatibility can be applied to.</summary>
        public override Version MinimumVersion => new Version(2, 0, 0);

        /// <summary>Gets the garveren file version this compatibility is compatible with.</summary>
        public override Version CompatibleWith => new Version(2, 1, 0);

        /// <summary>Gets the maximum version of GARVEREN file this compatibility can be applied to.</summary>
        public override Version MaximumVersion => CompatibleWith;

        /// <summary>Downgrades the excel object property value from the higher version for import.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param>
        /// <param name="unitSystem">The unit system of the value.</param>
        /// <returns>The downgraded property value.</returns>
        protected override ExcelNationalCode? ImportDowngrade(ExcelModelInformation instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // Versions below 2.1.0 know no real national codes. Any code above None collapses to
            // Default, while None and lower values keep their value.
            if (value is ExcelNationalCode code)
                return code > ExcelNationalCode.EC_Standard_EN ? ExcelNationalCode.EC_Standard_EN : code;

            // A null value is cast and passes through as a null code.
            return (ExcelNationalCode?)value;
        }

        /// <summary>Downgrades the excel object property value from the higher version for export.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param><param name="unitSystem">The unit system of the value.</param>
        /// <returns>The downgraded property value.</returns>
        protected override ExcelNationalCode? ExportDowngrade(ExcelModelInformation instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // Same collapse as on import: a real code written to an older file becomes Default.
            if (value is ExcelNationalCode code)
            {
                if (code > ExcelNationalCode.EC_Standard_EN)
                    return ExcelNationalCode.EC_Standard_EN;
            }

            // A null value, or a code at or below None, is written unchanged.
            return (ExcelNationalCode?)value;
        }
    }
}
