using System;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.Infrastructure;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Compatibility.StructuralElements
{
    /// <summary>
    /// Eccentricity Y property compatibility for GARVEREN file version 1.0.6 for import/export purposes.
    /// </summary>
    internal sealed class StructuralCurveMember_EccentricityY_Compatibility_v106 : BaseExcelObjectPropertyCompatibility<ExcelStructuralCurveMember, Length>
    {
        /// <summary>Gets the name of the property this compatibility is for.</summary>
        public override string PropertyName => "EccentricityEy";

        /// <summary>Gets the garveren file version this compatibility is compatible with.</summary>
        public override Version CompatibleWith => new Version(1, 0, 6);

        /// <summary>Upgrades the excel object property value from the lower version for export.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param>
        /// <param name="unitSystem">The unit system of the value.</param>
        /// <returns>New upgraded property value.</returns>
        protected override Length ExportUpgrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // A raw number is read as millimetres in metric and inches in imperial. Null becomes
            // zero.
            Length upgradeValue = this.GetUpgradeValue(value, unitSystem);
            // The single upgraded value is copied into both the begin and end eccentricities,
            // which overwrites what the instance held before. That is why the value is set before
            // it is returned.
            this.SetValues(instance, upgradeValue);

            return upgradeValue;
        }

        /// <summary>Downgrades the excel object property value from the higher version for export.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param><param name="unitSystem">The unit system of the value.</param>
        /// <returns>The downgraded property value.</returns>
        protected override Length ExportDowngrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // Unlike the upgrade, a downgrade leaves the instance untouched and only converts the
            // value.
            return this.GetDowngradeValue(value, unitSystem);
        }

        /// <summary>Upgrades the excel object property value from the lower version for import.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param>
        /// <param name="unitSystem">The unit system of the value.</param>
        /// <returns>New upgraded property value.</returns>
        protected override Length ImportUpgrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // Same as on export: the instance's begin and end eccentricities both receive the
            // converted value.
            Length upgradeValue = this.GetUpgradeValue(value, unitSystem);
            this.SetValues(instance, upgradeValue);

            return upgradeValue;
        }

        /// <summary>Downgrades the excel object property value from the higher version for import.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param>
        /// <param name="unitSystem">The unit system of the value.</param>
        /// <returns>The downgraded property value.</returns>
        protected override Length ImportDowngrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return this.GetDowngradeValue(value, unitSystem);
        }

        /// <summary>Gets the value for a downgrade conversion.</summary>
        private Length GetDowngradeValue(object value, ExcelSystemOfUnits unitSystem)
        {
            // Null means no eccentricity and maps to zero.
            if (Equals(null, value))
                return Length.Zero;

            // A value that is already a quantity is cast directly. A quantity that is not a Length
            // throws at the cast.
            if (value is IQuantity quantity)
                return (Length)quantity;

            // A plain number is taken in the sheet's display unit. A value of 5 becomes 5 mm in
            // metric or 5 in in imperial. The cast needs a boxed double, so other numeric types
            // throw.
            return unitSystem == ExcelSystemOfUnits.Metric
                ? Length.FromMillimeters((double)value)
                : Length.FromInches((double)value);
        }

        /// <summary>Gets the value for a upgrade conversion.</summary>
        private Length GetUpgradeValue(object value, ExcelSystemOfUnits unitSystem)
        {
            if (Equals(null, value))
                return Length.Zero;

            if (value is IQuantity quantity)
                return (Length)quantity;

            // Uses the same unit rule as the downgrade: a number of 5 becomes 5 mm or 5 in,
            // depending on the unit system.
            return unitSystem == ExcelSystemOfUnits.Metric
                ? Length.FromMillimeters((double)value)
                : Length.FromInches((double)value);
        }

        /// <summary>Sets the new values to the instance.</summary>
        private void SetValues(ExcelStructuralCurveMember instance, Length value)
        {
            // Begin and end are both set to the same value, so a member that had different
            // eccentricities ends up with one uniform eccentricity.
            instance.AnalysisEccentricityYBegin = value;
            instance.AnalysisEccentricityYEnd = value;
        }
    }
}
