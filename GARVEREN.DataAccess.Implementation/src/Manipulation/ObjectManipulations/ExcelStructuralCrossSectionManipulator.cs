using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Libraries;
using GARVEREN.DataAccess.Models.Subtypes.CrossSectionShape;

namespace GARVEREN.DataAccess.Implementation.Manipulation.ObjectManipulations
{
    /// <summary>
    /// Exploder for cross section definitions. Cross sections may be exploded into a cross section definition.
    /// Meaning, we take the profile of a cross section, retrieve the associated cross section and do one of the following:
    /// - Set the associated (poly)contours
    /// - Nothing at all.
    /// </summary>
    internal sealed class ExcelStructuralCrossSectionManipulator : IExcelObjectManipulator
    {
        public SupportedManipulationsFor Supports => SupportedManipulationsFor.StructuralCrossSection;

        /// <summary>
        /// Only contour or variable-contour sections that have a definition are split into the
        /// section plus its definition.
        /// </summary>
        public IReadOnlyList<IExcelModuleObject> Explode(IExcelModuleObject excelObject)
        {
            var cross = excelObject as ExcelStructuralCrossSection;
            if (cross?.Definition != null &&
                (cross.CrossSectionType == ExcelCrossSectionType.General ||
                 cross.CrossSectionType == ExcelCrossSectionType.General))
            {
                return new IExcelModuleObject[] {cross, cross.Definition};
            }

            // A non-section input casts to null, so the result then holds a single null element.
            return new ExcelStructuralCrossSection[] {cross};
        }

        public IExcelModuleObject Implode(IExcelModuleObject excelObject, IList<IExcelModuleObject> allObjects)
        {
            var css = excelObject as ExcelStructuralCrossSection;
            // css is not null-checked, so a non-section input throws here.
            if (css.CrossSectionType != ExcelCrossSectionType.General &&
                css.CrossSectionType != ExcelCrossSectionType.General) return css;

            // SingleOrDefault throws if two shape definitions share the profile name.
            var shapeDefinition = allObjects.OfType<ExcelCompositeShapeDef>().SingleOrDefault(definition => definition.Name == css.Profile);
            if (shapeDefinition != null)
            {
                css.Definition = shapeDefinition;
                // Removing the merged definition from allObjects prevents it from also being
                // emitted as a standalone object.
                allObjects.Remove(shapeDefinition);
            }

            return css;
        }
    }
}
