/*
 * Upgrades curve moment force actions to 2.2.0: OnEdge becomes OnInternalEdge when the moment's
 * InternalEdge is set, while other values and null pass through; the 2.1.0 moment rule undoes
 * this, so only moments with an internal edge change.
 */
using System;
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Enums;

namespace GARVEREN.DataAccess.Implementation.Compatibility.Loads
{
    /// <summary>
    /// Upgrade rule for curve moment force action to version 2.2.0.
    /// </summary>
    internal sealed class StructuralCurveMoment_ForceAction_Compatibility_v220 : LineLoad_ForceAction_BaseCompatbility<ExcelStructuralCurveMoment>
    {
        public override string PropertyName
        {
            get { return "ForceAction"; }
        }

        public override Version CompatibleWith
        {
            get
            {
                return new Version(2, 2, 0);
            }
        }

        protected override ExcelCurveForceAction? ImportUpgrade(ExcelStructuralCurveMoment instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // Turns LongTerm into DailyLoad when the moment has an internal edge.
            return GetUpgradeValue(value, instance);
        }

        /// <summary>
        /// Export maps exactly as import does; a non-null value that is not a force action makes
        /// the shared cast throw.
        /// </summary>
        protected override ExcelCurveForceAction? ExportUpgrade(ExcelStructuralCurveMoment instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return GetUpgradeValue(value, instance);
        }
    }
}
