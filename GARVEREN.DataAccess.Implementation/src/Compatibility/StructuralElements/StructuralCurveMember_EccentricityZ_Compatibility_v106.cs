/*
 * Converts the EccentricityEz value for 1.0.6, where one value stands for both the begin and the
 * end Z eccentricity of a curve member. Upgrades parse the value and copy it into both
 * AnalysisEccentricityZBegin and AnalysisEccentricityZEnd before returning it; downgrades only
 * parse and return it. Parsing accepts null, any IQuantity, or a raw double whose unit depends on
 * the unit system.
 */
using System;
using UnitsNet;
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Compatibility.StructuralElements
{
    internal sealed class StructuralCurveMember_EccentricityZ_Compatibility_v106 : BaseExcelObjectPropertyCompatibility<ExcelStructuralCurveMember, Length>
    {
        public override string PropertyName
        {
            get { return "EccentricityEz"; }
        }

        public override Version CompatibleWith
        {
            get { return new Version(1, 0, 6); }
        }

        protected override Length ExportUpgrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // Conversion runs before SetValues, so a value that fails to convert leaves the
            // instance's eccentricities untouched.
            Length result = GetUpgradeValue(value, unitSystem);

            SetValues(instance, result);

            return result;
        }

        protected override Length ExportDowngrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return GetDowngradeValue(value, unitSystem);
        }

        protected override Length ImportUpgrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            Length result = GetUpgradeValue(value, unitSystem);

            SetValues(instance, result);

            return result;
        }

        protected override Length ImportDowngrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return GetDowngradeValue(value, unitSystem);
        }

        /// <summary>
        /// Null gives zero. An IQuantity is cast to Length, which throws for other kinds of
        /// quantity. Otherwise the value must be a boxed double, read as millimetres under Metric
        /// and inches otherwise, so 12.0 becomes 12 mm or 12 in.
        /// </summary>
        private Length GetDowngradeValue(object value, ExcelSystemOfUnits unitSystem)
        {
            if (Equals(null, value))
            {
                return Length.Zero;
            }

            var iQuantity = value as IQuantity;

            if (iQuantity != null)
            {
                return (Length)iQuantity;

            }
            else
            {
                if (unitSystem != ExcelSystemOfUnits.Metric)
                {
                    return Length.FromInches((double)value);

                }
                else
                {
                    return Length.FromMillimeters((double)value);
                }
            }
        }

        /// <summary>
        /// Follows the same rules as GetDowngradeValue, with the unit test written the other way
        /// round: Metric gives millimetres and every other system gives inches.
        /// </summary>
        private Length GetUpgradeValue(object value, ExcelSystemOfUnits unitSystem)
        {
            if (Equals(null, value))
                return Length.Zero;

            Length? result = null;
            var iQuantity = value as IQuantity;

            if (iQuantity != null)
            {
                result = (Length)iQuantity;
            }
            else
            {
                result = (unitSystem == ExcelSystemOfUnits.Metric) ? Length.FromMillimeters((double)value) : Length.FromInches((double)value);
            }

            return result.Value;
        }

        /// <summary>
        /// Both ends receive the same length, so any earlier difference between begin and end is
        /// overwritten.
        /// </summary>
        private void SetValues(ExcelStructuralCurveMember instance, Length value)
        {
            instance.AnalysisEccentricityZBegin = value;
            instance.AnalysisEccentricityZEnd = value;
        }
    }
}
