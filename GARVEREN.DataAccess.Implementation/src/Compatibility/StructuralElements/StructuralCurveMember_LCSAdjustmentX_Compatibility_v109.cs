/*
 * Upgrades LCSAdjustmentX for 1.0.9 on both import and export, turning whatever was stored into a
 * Length. Downgrades are not overridden here.
 */
using System;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Compatibility.StructuralElements
{
    internal sealed class StructuralCurveMember_LCSAdjustmentX_Compatibility_v109 : BaseExcelObjectPropertyCompatibility<ExcelStructuralCurveMember, Length?>
    {
        public override string PropertyName
        {
            get { return "LCSAdjustmentX"; }
        }

        public override Version CompatibleWith
        {
            get { return new Version(1, 0, 9); }
        }

        protected override Length? ExportUpgrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return GetValue(value, unitSystem);
        }

        protected override Length? ImportUpgrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return GetValue(value, unitSystem);
        }

        /// <summary>
        /// A double is read as metres under Metric and feet otherwise, so 2.5 gives 2.5 m or 2.5
        /// ft. A Length passes through. Null and any other type give Length.Zero, so the result is
        /// never null.
        /// </summary>
        private Length? GetValue(object value, ExcelSystemOfUnits unitSystem)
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
                return Length.Zero;
            }
        }
    }
}
