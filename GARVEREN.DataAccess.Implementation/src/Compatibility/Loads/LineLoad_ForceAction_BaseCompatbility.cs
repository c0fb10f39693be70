/*
 * Shared ForceAction conversions for curve loads, between versions that do and do not distinguish
 * an internal edge. Downgrading folds OnInternalEdge into OnEdge. Upgrading turns OnEdge back into
 * OnInternalEdge only when the load instance actually references an internal edge, which
 * HasInternalEdge checks for curve actions and curve moments.
 */
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using Length = UnitsNet.Length;

namespace GARVEREN.DataAccess.Implementation.Compatibility.Loads
{
    internal abstract class LineLoad_ForceAction_BaseCompatbility<TObject> : BaseExcelObjectPropertyCompatibility<TObject, ExcelCurveForceAction?>
        where TObject : ExcelObjectBase
    {
        protected ExcelCurveForceAction? GetDowngradeValue(object value)
        {
            // Null and every other enum value pass through the nullable cast unchanged; a non-null
            // value of another type would throw at that cast.
            if((value is ExcelCurveForceAction) && ((ExcelCurveForceAction)value) == ExcelCurveForceAction.OnInternalEdge)
            {
                return ExcelCurveForceAction.OnEdge;
            }

            return (ExcelCurveForceAction?)value;
        }

        protected ExcelCurveForceAction? GetUpgradeValue(object value, TObject instance)
        {
            if ((value is ExcelCurveForceAction) &&
                 ((ExcelCurveForceAction)value) == ExcelCurveForceAction.OnEdge &&
                HasInternalEdge(instance))
            {
                return ExcelCurveForceAction.OnInternalEdge;
            }

            return (ExcelCurveForceAction?)value;
        }

        /// <summary>
        /// Any TObject that is neither ExcelStructuralCurveAction nor ExcelStructuralCurveMoment
        /// counts as having no internal edge, so its OnEdge is never upgraded.
        /// </summary>
        private bool HasInternalEdge(TObject instance)
        {
            var actionInternalEdge = instance as ExcelStructuralCurveAction;

            if(actionInternalEdge != null)
            {
                return actionInternalEdge.InternalEdge != null;
            }

            var momentInternalEdge = instance as ExcelStructuralCurveMoment;

            return momentInternalEdge != null && momentInternalEdge.InternalEdge != null;
        }
    }
}
