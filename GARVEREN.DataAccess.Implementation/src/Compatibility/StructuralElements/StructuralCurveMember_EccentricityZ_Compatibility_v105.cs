/*
 * Converts between the single EccentricityEz value used up to 1.0.5 and the member's separate
 * begin and end Z eccentricities. Downgrade ignores the incoming value and writes the larger of
 * AnalysisEccentricityZBegin and AnalysisEccentricityZEnd. Upgrade only checks and unboxes the
 * incoming Length, defaulting to zero. The converter applies from the first supported version to
 * 1.0.5.
 */
using System;
using System.Linq;
using UnitsNet;
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.Infrastructure;

namespace GARVEREN.DataAccess.Implementation.Compatibility.StructuralElements
{
    internal sealed class StructuralCurveMember_EccentricityZ_Compatibility_v105 : BaseExcelObjectPropertyCompatibility<ExcelStructuralCurveMember, Length>
    {
        public override string PropertyName
        {
            get { return "EccentricityEz"; }
        }

        public override Version CompatibleWith
        {
            get { return new Version(1, 0, 5); }
        }

        public override Version MinimumVersion
        {
            get { return GARVEREN.DataAccess.Models.Infrastructure.ExcelConstants.SupportedGarverenVersions.First(); }
        }

        public override Version MaximumVersion
        {
            get { return new Version(1, 0, 5); }
        }

        /// <summary>
        /// The value argument is unused; the result comes entirely from the instance.
        /// </summary>
        protected override Length ImportDowngrade(ExcelStructuralCurveMember instance, object value, Models.Enums.ExcelSystemOfUnits unitSystem)
        {
            return GetEccentricityYValue(instance);
        }

        protected override Length ExportDowngrade(ExcelStructuralCurveMember instance, object value, Models.Enums.ExcelSystemOfUnits unitSystem)
        {
            return GetEccentricityYValue(instance);
        }

        protected override Length ImportUpgrade(ExcelStructuralCurveMember instance, object value, Models.Enums.ExcelSystemOfUnits unitSystem)
        {
            // A missing value becomes Length.Zero; anything else must pass Guard.IsOfType for
            // Length before it is unboxed.
            if (!Equals(value, null))
            {
                return (Length)Guard.IsOfType(value, nameof(value), typeof(Length));
            }
            else
            {
                return Length.Zero;
            }
        }

        protected override Length ExportUpgrade(ExcelStructuralCurveMember instance, object value, Models.Enums.ExcelSystemOfUnits unitSystem)
        {
            if (!Equals(value, null))
            {
                return (Length)Guard.IsOfType(value, nameof(value), typeof(Length));
            }
            else
            {
                return Length.Zero;
            }
        }

        /// <summary>
        /// For example, a begin of 10 mm and an end of 25 mm give 25 mm, so the downgraded value
        /// keeps the larger eccentricity and the smaller one is lost.
        /// </summary>
        private Length GetEccentricityYValue(ExcelStructuralCurveMember instance)
        {
            var lengths = new Length[]
            {
                    instance.AnalysisEccentricityZBegin,
                    instance.AnalysisEccentricityZEnd
            };

            return lengths.Max();
        }
    }
}
