/*
 * Upgrades LCSAdjustmentY for 1.0.9 on import and export. When no value is stored, a default is
 * derived from the member's LCSAdjustmentLCS; otherwise the stored value is converted to a Length.
 * Downgrades are not overridden here.
 */
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using System;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Compatibility.StructuralElements
{
    internal sealed class StructuralCurveMember_LCSAdjustmentY_Compatibility_v109 : BaseExcelObjectPropertyCompatibility<ExcelStructuralCurveMember, Length?>
    {
        public override string PropertyName
        {
            get { return "LCSAdjustmentY"; }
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
        /// A double becomes metres under Metric and feet otherwise, a Length passes through, and
        /// any other non-null type yields null rather than zero.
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
        /// VectorY, PointY and Standard give one unit of length, 1 m for Metric or 1 ft otherwise,
        /// and every other LCS type gives zero. A Standard member with no stored value therefore
        /// upgrades to 1 m in a metric file.
        /// </summary>
        private Length? GetUpgradeValue(ExcelStructuralCurveMember instance, ExcelSystemOfUnits unitSystem)
        {
            if (instance.LCSAdjustmentLCS == ExcelCurveLCSType.VectorY ||
                instance.LCSAdjustmentLCS == ExcelCurveLCSType.PointY ||
                instance.LCSAdjustmentLCS == ExcelCurveLCSType.Standard)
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
