/*
 * Upgrades LCSAdjustmentZ for 1.0.9 on import and export. When no value is stored, a default is
 * derived from the member's LCSAdjustmentLCS; otherwise the stored value is converted to a Length.
 * Downgrades are not overridden here.
 */
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using System;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Compatibility.StructuralElements
{
    internal sealed class StructuralCurveMember_LCSAdjustmentZ_Compatibility_v109 : BaseExcelObjectPropertyCompatibility<ExcelStructuralCurveMember, Length?>
    {
        public override string PropertyName
        {
            get { return "LCSAdjustmentZ"; }
        }

        public override Version CompatibleWith
        {
            get { return new Version(1, 0, 9); }
        }

        protected override Length? ImportUpgrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            if (value == null)
            {
                return GetUpgradeValue(instance, unitSystem);
            }

            return GetExistingValueAsLength(value, unitSystem);
        }

        protected override Length? ExportUpgrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            if (value == null)
            {
                return GetUpgradeValue(instance, unitSystem);
            }

            return GetExistingValueAsLength(value, unitSystem);
        }

        /// <summary>
        /// Doubles become metres or feet according to the unit system, a Length is returned
        /// unchanged, and other non-null types yield null.
        /// </summary>
        private Length? GetExistingValueAsLength(object value, ExcelSystemOfUnits unitSystem)
        {
            if (value is double)
            {
                var doubleValue = (double)value;

                return (unitSystem == ExcelSystemOfUnits.Metric) ? Length.FromMeters(doubleValue) : Length.FromFeet(doubleValue);
            }
            else if (value is Length)
            {
                var lengthValue = (Length)value;

                return lengthValue;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Only VectorZ and PointZ give the 1 m or 1 ft default. Unlike the Y adjustment, Standard
        /// gets zero here, so a Standard member with no stored value upgrades to a zero Z
        /// adjustment.
        /// </summary>
        private Length? GetUpgradeValue(ExcelStructuralCurveMember instance, ExcelSystemOfUnits unitSystem)
        {
            if (instance.LCSAdjustmentLCS == ExcelCurveLCSType.VectorZ ||
                instance.LCSAdjustmentLCS == ExcelCurveLCSType.PointZ)
            {
                return (unitSystem == ExcelSystemOfUnits.Metric) ? Length.FromMeters(1) : Length.FromFeet(1);
            }
            else
            {
                return Length.Zero;
            }
        }
    }
}
