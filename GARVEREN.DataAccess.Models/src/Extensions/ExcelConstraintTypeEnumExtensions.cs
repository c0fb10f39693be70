/*
 * Decides which constraint types each structural object type may use, and classifies a set of
 * translation and rotation constraints as a boundary node condition. The allowance lists are
 * static arrays of exact types that the two GetAllowed methods check. Every type gets Free, Rigid
 * and Flexible, and listed types gain more. DetermineBoundaryNodeCondition rejects null entries,
 * then tries IsFixed, IsHinged and IsSliding in that order and falls back to Custom. The two
 * stiffness methods return fixed subsets of constraint types, one for translations and one for
 * rotations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.Infrastructure.Exceptions;

namespace GARVEREN.DataAccess.Models.Extensions
{
    internal static class ExcelConstraintTypeEnumExtensions
    {
        /// <summary>
        /// Each array lists the exact types that typeof(TExcelObject) must equal; Contains compares
        /// Type objects by equality, so a subclass of a listed type is not matched.
        /// </summary>
        private static readonly Type[] typesThatAllowCompressionOnlyTranslationConstraints = new[]
        {
            typeof(ExcelStructuralPointSupport),
            typeof(ExcelStructuralCurveConnection),
            typeof(ExcelStructuralEdgeConnection),
            typeof(ExcelRelConnectsRigidCross),
            typeof(ExcelRelConnectsRigidLink),
            typeof(ExcelRelConnectsRigidMember),
        };

        private static readonly Type[] typesThatAllowTensionOnlyTranslationConstraints = new[]
        {
            typeof(ExcelStructuralPointSupport),
            typeof(ExcelStructuralCurveConnection),
            typeof(ExcelStructuralEdgeConnection),
            typeof(ExcelRelConnectsRigidCross),
            typeof(ExcelRelConnectsRigidLink),
            typeof(ExcelRelConnectsRigidMember),
        };

        /// <summary>
        /// The remaining four arrays hold the same four types, so point supports and the three
        /// rigid relations accept every option, while curve and edge connections stop at
        /// compression-only and tension-only.
        /// </summary>
        private static readonly Type[] typesThatAllowNonLinearTranslationConstraints = new[]
        {
            typeof(ExcelStructuralPointSupport),
            typeof(ExcelRelConnectsRigidCross),
            typeof(ExcelRelConnectsRigidLink),
            typeof(ExcelRelConnectsRigidMember),
        };

        private static readonly Type[] typesThatAllowFlexibleCompressionOnlyTranslationConstraints = new[]
        {
            typeof(ExcelStructuralPointSupport),
            typeof(ExcelRelConnectsRigidCross),
            typeof(ExcelRelConnectsRigidLink),
            typeof(ExcelRelConnectsRigidMember),
        };

        private static readonly Type[] typesThatAllowFlexibleTensionOnlyTranslationConstraints = new[]
        {
            typeof(ExcelStructuralPointSupport),
            typeof(ExcelRelConnectsRigidCross),
            typeof(ExcelRelConnectsRigidLink),
            typeof(ExcelRelConnectsRigidMember),
        };

        private static readonly Type[] typesThatAllowNonLinearRotationConstraints = new[]
        {
            typeof(ExcelStructuralPointSupport),
            typeof(ExcelRelConnectsRigidCross),
            typeof(ExcelRelConnectsRigidLink),
            typeof(ExcelRelConnectsRigidMember),
        };

        /// <summary>
        /// Builds a new list on each call, in enum order: the three base types first, then each
        /// optional type whose array holds TExcelObject. ExcelStructuralCurveConnection gets Free,
        /// Rigid, Flexible, CompressionOnly and TensionOnly; ExcelStructuralPointSupport gets all
        /// eight values; an unlisted type gets only the first three.
        /// </summary>
        public static IReadOnlyCollection<ExcelConstraintType> GetAllowedTranslationConstraintsForType<TExcelObject>()
            where TExcelObject : IExcelObject
        {
            var excelConstraintTypeEnumValues = new List<ExcelConstraintType>();

            excelConstraintTypeEnumValues.Add(ExcelConstraintType.Free);
            excelConstraintTypeEnumValues.Add(ExcelConstraintType.Rigid);
            excelConstraintTypeEnumValues.Add(ExcelConstraintType.Flexible);

            if (typesThatAllowCompressionOnlyTranslationConstraints.Contains(typeof(TExcelObject)))
            {
                excelConstraintTypeEnumValues.Add(ExcelConstraintType.CompressionOnly);
            }

            if (typesThatAllowTensionOnlyTranslationConstraints.Contains(typeof(TExcelObject)))
            {
                excelConstraintTypeEnumValues.Add(ExcelConstraintType.TensionOnly);
            }

            if (typesThatAllowNonLinearTranslationConstraints.Contains(typeof(TExcelObject)))
            {
                excelConstraintTypeEnumValues.Add(ExcelConstraintType.NonLinear);
            }

            if (typesThatAllowFlexibleCompressionOnlyTranslationConstraints.Contains(typeof(TExcelObject)))
            {
                excelConstraintTypeEnumValues.Add(ExcelConstraintType.FlexibleCompressionOnly);
            }

            if (typesThatAllowFlexibleTensionOnlyTranslationConstraints.Contains(typeof(TExcelObject)))
            {
                excelConstraintTypeEnumValues.Add(ExcelConstraintType.FlexibleTensionOnly);
            }

            return excelConstraintTypeEnumValues;
        }

        /// <summary>
        /// Follows the same pattern for rotations, with NonLinear as the only optional value, so
        /// the four listed types get four values and any other type gets three.
        /// </summary>
        public static IReadOnlyCollection<ExcelConstraintType> GetAllowedRotationConstraintsForType<TExcelObject>()
            where TExcelObject : IExcelObject
        {
            var excelConstraintTypeEnumValues = new List<ExcelConstraintType>();

            excelConstraintTypeEnumValues.Add(ExcelConstraintType.Free);
            excelConstraintTypeEnumValues.Add(ExcelConstraintType.Rigid);
            excelConstraintTypeEnumValues.Add(ExcelConstraintType.Flexible);

            if (typesThatAllowNonLinearRotationConstraints.Contains(typeof(TExcelObject)))
            {
                excelConstraintTypeEnumValues.Add(ExcelConstraintType.NonLinear);
            }

            return excelConstraintTypeEnumValues;
        }

        /// <summary>
        /// Returns a new array on each call, so a caller that casts and edits the result cannot
        /// change what later callers receive.
        /// </summary>
        public static IReadOnlyCollection<ExcelConstraintType> GetTranslationConstraintTypesThatRequireStiffness()
        {
            return new[]
            {
                ExcelConstraintType.Flexible,
                ExcelConstraintType.FlexibleTensionOnly,
                ExcelConstraintType.FlexibleCompressionOnly,
                ExcelConstraintType.NonLinear
            };
        }

        /// <summary>
        /// Rotation counterpart, holding just the two allowed rotation types beyond Free and Rigid.
        /// </summary>
        public static IReadOnlyCollection<ExcelConstraintType> GetRotationConstraintTypesThatRequireStiffness()
        {
            return new[]
            {
                ExcelConstraintType.Flexible,
                ExcelConstraintType.NonLinear
            };
        }

        public static ExcelBoundaryNodeCondition DetermineBoundaryNodeCondition(
            IReadOnlyCollection<ExcelConstraintType?> translations,
            IReadOnlyCollection<ExcelConstraintType?> rotations)
        {
            // Any null entry fails here, so the checks below compare only real values.
            if (translations.Any(translation => translation == null) ||
                rotations.Any(rotation => rotation == null))
            {
                throw new StructuralAnalysisFormatException(
                    $"Unable to determine boundary node condition " +
                    $"because one of the translation or rotations was NULL");
            }

            // Order decides overlaps. If rotations is empty, all-Rigid translations satisfy both
            // IsFixed and IsHinged, and Fixed wins. Empty translations together with empty
            // rotations also give Fixed, because All returns true on an empty sequence.
            if (IsFixed(translations, rotations))
            {
                return ExcelBoundaryNodeCondition.Fixed;
            }
            else if (IsHinged(translations, rotations))
            {
                return ExcelBoundaryNodeCondition.Hinged;
            }
            else if (IsSliding(translations, rotations))
            {
                return ExcelBoundaryNodeCondition.Sliding;
            }

            // Example: translations Rigid, Rigid, Rigid with rotations Rigid, Free, Free match
            // none of the three checks and end here.
            return ExcelBoundaryNodeCondition.Custom;
        }

        private static bool IsFixed(
            IReadOnlyCollection<ExcelConstraintType?> translations,
            IReadOnlyCollection<ExcelConstraintType?> rotations)
        {
            if (translations.All(translation => translation == ExcelConstraintType.Rigid) &&
                rotations.All(rotation => rotation == ExcelConstraintType.Rigid))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Example: three Rigid translations with three Free rotations give true, while one
        /// Flexible entry anywhere gives false.
        /// </summary>
        private static bool IsHinged(
            IReadOnlyCollection<ExcelConstraintType?> translations,
            IReadOnlyCollection<ExcelConstraintType?> rotations)
        {
            if (translations.All(translation => translation == ExcelConstraintType.Rigid) &&
                rotations.All(rotation => rotation == ExcelConstraintType.Free))
            {
                return true;
            }

            return false;
        }

        private static bool IsSliding(
            IReadOnlyCollection<ExcelConstraintType?> translations,
            IReadOnlyCollection<ExcelConstraintType?> rotations)
        {
            // Take(2) checks the first two translations and Last() checks the final one, so a
            // match needs at least three entries; with one or two, the same entry would have to be
            // both Free and Rigid. With four entries the third is never checked. Last() throws
            // InvalidOperationException on an empty collection, which happens when translations
            // are empty and rotations are neither all Rigid nor all Free.
            var firstElementsOfTranslationConstraints = translations.Skip(0).Take(2).ToArray();
            var lastElementOfTranslationConstraints = translations.Last();

            // Example: translations Free, Free, Rigid with every rotation Free give true.
            if (rotations.All(rotation => rotation == ExcelConstraintType.Free) &&
                firstElementsOfTranslationConstraints.All(translation => translation == ExcelConstraintType.Free) &&
                lastElementOfTranslationConstraints == ExcelConstraintType.Rigid)
            {
                return true;
            }

            return false;
        }
    }
}
