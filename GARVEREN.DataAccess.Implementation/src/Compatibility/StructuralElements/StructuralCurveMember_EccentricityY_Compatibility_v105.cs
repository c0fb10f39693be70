using System;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Infrastructure;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.Infrastructure;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Compatibility.StructuralElements
{
    /// <summary>
    /// Eccentricity Y property compatibility for GARVEREN file version 1.0.5, in which eccentricity y begin and end were replaced
    /// by a single eccentricity y value.
    /// </summary>
    internal sealed class StructuralCurveMember_EccentricityY_Compatibility_v105 : BaseExcelObjectPropertyCompatibility<ExcelStructuralCurveMember, Length>
    {
        /// <summary>Gets the name of the property this compatibility is for.</summary>
        public override string PropertyName => "EccentricityEy";

        /// <summary>Gets the garveren file version this compatibility is compatible with.</summary>
        public override Version CompatibleWith => new Version(1, 0, 5);

        /// <summary>Gets the minimum version of GARVEREN file this compatibility can be applied to.</summary>
        public override Version MinimumVersion => ExcelConstants.SupportedGarverenVersions.First();

        /// <summary>Gets the maximum version of GARVEREN file this compatibility can be applied to.</summary>
        public override Version MaximumVersion => CompatibleWith;

        /// <summary>Downgrades the excel object property value from the higher version for import.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param>
        /// <param name="unitSystem">The unit system of the value.</param>
        /// <returns>The downgraded property value.</returns>
        protected override Length ImportDowngrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // Older files store a single eccentricity, so the larger of begin and end is used. The
            // incoming value is ignored.
            return GetEccentricityYValue(instance);
        }

        /// <summary>Downgrades the excel object property value from the higher version for export.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param><param name="unitSystem">The unit system of the value.</param>
        /// <returns>The downgraded property value.</returns>
        protected override Length ExportDowngrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // Ignores the value and takes the larger of the instance's begin and end
            // eccentricities. A begin of 10 mm and an end of -20 mm gives 10 mm.
            return GetEccentricityYValue(instance);
        }

        /// <summary>Upgrades the excel object property value from the lower version for import.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param>
        /// <param name="unitSystem">The unit system of the value.</param>
        /// <returns>New upgraded property value.</returns>
        protected override Length ImportUpgrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // A missing value in a file at or below 1.0.5 becomes zero eccentricity rather than
            // null. Any non-null value must already be a Length.
            return !Equals(value, null) ? (Length)Guard.IsOfType(value, nameof(value), typeof(Length)) : Length.Zero;
        }

        /// <summary>Upgrades the excel object property value from the lower version for export.</summary>
        /// <param name="instance">The original object to which the property value belongs.</param>
        /// <param name="value">The original property value.</param>
        /// <param name="unitSystem">The unit system of the value.</param>
        /// <returns>New upgraded property value.</returns>
        protected override Length ExportUpgrade(ExcelStructuralCurveMember instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // Same rule as on import: null becomes Length.Zero, and any other value must be a
            // Length or the guard throws.
            return !Equals(value, null) ? (Length)Guard.IsOfType(value, nameof(value), typeof(Length)) : Length.Zero;
        }

        /// <summary>Gets the maximum value from eccentricities y begin and end.</summary>
        /// <param name="instance">The structural curve member, for which to return the values.</param>
        /// <returns>The highest value among the two eccentricity values.</returns>
        private Length GetEccentricityYValue(ExcelStructuralCurveMember instance)
        {
            // Max compares the signed values, so a larger negative magnitude loses to a smaller
            // positive one.
            return new[] { instance.AnalysisEccentricityYBegin, instance.AnalysisEccentricityYEnd }.Max();
        }
    }
}
