/*
 * Downgrades the ForceAction of curve actions for files from the first supported version up to
 * 2.1.0, with the upper bound taken from CompatibleWith. Import and export both call the shared
 * GetDowngradeValue, so OnInternalEdge becomes OnEdge in either direction and every other value,
 * including null, is kept. No upgrade is overridden here.
 */
using System;
using System.Linq;
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Implementation.Compatibility.Loads
{
    internal sealed class StructuralCurveAction_ForceAction_Compatibility_v210 : LineLoad_ForceAction_BaseCompatbility<ExcelStructuralCurveAction>
    {
        public override string PropertyName
        {
            get { return "ForceAction"; }
        }

        public override Version CompatibleWith
        {
            get
            {
                return new Version(2, 1, 0);
            }
        }

        public override Version MinimumVersion
        {
            get { return GARVEREN.DataAccess.Models.Infrastructure.ExcelConstants.SupportedGarverenVersions.First(); }
        }

        public override Version MaximumVersion
        {
            get { return this.CompatibleWith; }
        }

        /// <summary>
        /// The instance is not consulted; the result depends only on the incoming value.
        /// </summary>
        protected override ExcelCurveForceAction? ExportDowngrade(ExcelStructuralCurveAction instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return GetDowngradeValue(value);
        }

        protected override ExcelCurveForceAction? ImportDowngrade(ExcelStructuralCurveAction instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return GetDowngradeValue(value);
        }
    }
}
