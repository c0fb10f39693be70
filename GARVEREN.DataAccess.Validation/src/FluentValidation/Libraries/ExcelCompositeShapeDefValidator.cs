/*
 * Validates a composite cross-section definition read from Excel. The name must not be empty, and
 * materials and polygon contours are parallel arrays that must be non-empty and equally long. Only
 * when both of those count checks pass does the per-index loop run, so indexing both arrays at the
 * same position is in bounds. For each pair, the contour's points are converted to plain numbers
 * in the unit system stored in the root context data, and the injected clockwise checker decides
 * the winding. That winding then decides whether a material name is required or forbidden.
 */
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes.CrossSectionShape;
using GARVEREN.DataAccess.Validation.Interfaces;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Exceptions;
using UnitsNet;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Libraries
{
    /// <summary>
    /// Validator for <see cref="ExcelCompositeShapeDef"/>.
    /// </summary>
    internal sealed class ExcelCompositeShapeDefValidator : AbstractValidator<ExcelCompositeShapeDef>
    {
        /// <summary>
        /// Decides the winding of a point list. Its answer is the only source of the Clockwise or
        /// CounterClockwise result cached per contour.
        /// </summary>
        private readonly IPolygonClockWiseValidator clockWiseValidator;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcelCompositeShapeDefValidator"/> class.
        /// </summary>
        /// <param name="clockWiseValidator">The validator to check rotation of polygons.</param>
        public ExcelCompositeShapeDefValidator(IPolygonClockWiseValidator clockWiseValidator)
        {
            this.clockWiseValidator = clockWiseValidator;

            this.RuleFor(instance => instance.Name).NotEmpty();

            // A whole-object custom rule, so the failures it adds can name either Materials or
            // PolygonContours as the property.
            this.RuleFor(compositeShapeDefinition => compositeShapeDefinition)
                .Custom((compositeShapeDefinition, context) =>
                {
                    // Both checks run before their results are combined, so every count failure is
                    // reported. A length mismatch therefore yields one failure under each
                    // property.
                    var validMaterials = this.CheckIfMaterialsAreValid(compositeShapeDefinition, context);
                    var validContours = this.CheckIfContoursAreValid(compositeShapeDefinition, context);

                    // Past this point, both arrays have the same non-zero length.
                    if (validMaterials && validContours)
                    {
                        // Created fresh on each validation call and keyed by contour index. Each
                        // index gets an entry when its pair is checked, unless that pair is
                        // skipped as blank.
                        var contourDirections =
                            new Dictionary<int, PolygonContourDirection>();

                        // For example, with 3 materials and 3 contours, the pairs at indexes 0, 1
                        // and 2 are checked in order.
                        for (var i = 0; i < compositeShapeDefinition.Materials.Length; i++)
                        {
                            this.CheckMaterialWithPolygonContourCombination(
                                compositeShapeDefinition,
                                i,
                                context,
                                contourDirections);
                        }
                    }
                });
        }

        /// <summary>
        /// Represents the possible result directions of a polygon contour.
        /// </summary>
        private enum PolygonContourDirection
        {
            /// <summary>
            /// Polygon contour direction could not be determined.
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// Polygon contour is defined clockwise.
            /// </summary>
            Clockwise = 1,

            /// <summary>
            /// Polygon contour is defined counter-clockwise.
            /// </summary>
            CounterClockwise = 2,
        }

        /// <summary>
        /// Checks if the material information is valid.
        /// </summary>
        /// <param name="compositeShapeDefinition">The composite shape definition.</param>
        /// <param name="context">The validation context.</param>
        /// <returns>True when material information is valid.</returns>
        private bool CheckIfMaterialsAreValid(
            ExcelCompositeShapeDef compositeShapeDefinition,
            ValidationContext<ExcelCompositeShapeDef> context)
        {
            if (compositeShapeDefinition.Materials.Length == 0)
            {
                context.AddFailure("Materials", "At least 1 material must be provided.");
                return false;
            }

            if (compositeShapeDefinition.Materials.Length != compositeShapeDefinition.PolygonContours.Length)
            {
                context.AddFailure(
                    "Materials",
                    $"There must be as many materials provided as there are polygon contours.");
                return false;
            }

            // Only the first material is always required. Later entries may be blank, depending on
            // the winding of their contour.
            if (string.IsNullOrWhiteSpace(compositeShapeDefinition.Materials[0]))
            {
                context.AddFailure("Materials", "The material is required. (Material #1)");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the contour information is valid.
        /// </summary>
        /// <param name="compositeShapeDefinition">The composite shape definition.</param>
        /// <param name="context">The validation context.</param>
        /// <returns>True when contour information is valid.</returns>
        private bool CheckIfContoursAreValid(
            ExcelCompositeShapeDef compositeShapeDefinition,
            ValidationContext<ExcelCompositeShapeDef> context)
        {
            if (compositeShapeDefinition.PolygonContours.Length == 0)
            {
                context.AddFailure("PolygonContours", "At least 1 polygon contour must be provided.");
                return false;
            }

            if (compositeShapeDefinition.PolygonContours.Length != compositeShapeDefinition.Materials.Length)
            {
                context.AddFailure(
                    "PolygonContours",
                    $"There must be as many polygon contours provided as there are materials.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validates material name with polygon contour.
        /// </summary>
        /// <param name="compositeShapeDefinition">The composite shape definition.</param>
        /// <param name="index">The index.</param>
        /// <param name="context">The validation context.</param>
        /// <param name="contourDirections">The cached contour directions.</param>
        private void CheckMaterialWithPolygonContourCombination(
            ExcelCompositeShapeDef compositeShapeDefinition,
            int index,
            ValidationContext<ExcelCompositeShapeDef> context,
            IDictionary<int, PolygonContourDirection> contourDirections)
        {
            var materialName = compositeShapeDefinition.Materials[index];
            var polygonContourDefinition = compositeShapeDefinition.PolygonContours[index];

            // This case is reached only for index 1 and above, because a blank first material was
            // already rejected.
            if (string.IsNullOrWhiteSpace(materialName) && polygonContourDefinition == null)
            {
                // additional material/polygon contour pair after the first pair
                // at least 1 of the items of this pair has to be filled too
                // when not filled do not continue checks with this pair
                return;
            }

            // The caller must put the unit system into the root context data under this key. The
            // stored value must be of this enum type for the cast to succeed.
            var unitSystem = (ExcelSystemOfUnits)context.RootContextData["ExcelSystemOfUnits"];
            // Fills the cache entry for this index, so the lookup below finds a value unless an
            // exception other than StructuralAnalysisFormatException escapes.
            this.ValidatePolygonContour(index, polygonContourDefinition, unitSystem, contourDirections);

            var direction = contourDirections[index];

            // Unknown means that point extraction or the winding test raised
            // StructuralAnalysisFormatException. No further rules are checked for this pair.
            if (direction == PolygonContourDirection.Unknown)
            {
                context.AddFailure(
                    "PolygonContours",
                    $"Failed to determine if the polygon contour is defined clockwise " +
                    $"or counter-clockwise (Polygon contour #{index + 1})");
                return;
            }

            // The first contour must be counter-clockwise. Clockwise contours are accepted only at
            // later indexes, and only without a material.
            if (direction == PolygonContourDirection.Clockwise && index == 0)
            {
                context.AddFailure(
                    "PolygonContours",
                    "The first polygon contour has to be defined counter-clockwise. (Polygon contour #1)");
                return;
            }

            // Counter-clockwise contours carry a material, and clockwise ones must not. Because of
            // the early returns, each pair reports at most one failure.
            if (string.IsNullOrWhiteSpace(materialName) && direction == PolygonContourDirection.CounterClockwise)
            {
                context.AddFailure(
                    "Materials",
                    $"A material name has to be provided for a counter-clockwise polygon contour. (Material #{index + 1})");
                return;
            }

            if (!string.IsNullOrWhiteSpace(materialName) && direction == PolygonContourDirection.Clockwise)
            {
                context.AddFailure(
                    "Materials",
                    $"A material name may not be provided for clockwise polygon contour. (Material #{index + 1})");
                return;
            }
        }

        /// <summary>
        /// Computes and caches the winding of one contour. Any StructuralAnalysisFormatException is
        /// turned into the Unknown direction instead of being thrown.
        /// </summary>
        private void ValidatePolygonContour(
            int contourIndex,
            ExcelPolygonContour polygonContourDefinition,
            ExcelSystemOfUnits unitSystem,
            IDictionary<int, PolygonContourDirection> contourDirections)
        {
            // An already cached index is not recomputed.
            if (contourDirections.ContainsKey(contourIndex))
            {
                return;
            }

            try
            {
                // Strips the units so the checker gets bare numbers. Metric uses millimeters and
                // every other system uses inches. For example, a length of 25.4 mm becomes 25.4
                // under Metric and 1 otherwise.
                var points = this.CheckContourPoints(polygonContourDefinition, unitSystem)
                    .Select(
                        point2D => (
                            unitSystem == ExcelSystemOfUnits.Metric
                                ? point2D.Item1.Millimeters
                                : point2D.Item1.Inches,
                            unitSystem == ExcelSystemOfUnits.Metric
                                ? point2D.Item2.Millimeters
                                : point2D.Item2.Inches))
                    .ToList();

                var isClockwise = this.clockWiseValidator.IsClockWise(points);
                // Anything the checker does not report as clockwise is stored as CounterClockwise.
                contourDirections[contourIndex] = isClockwise
                    ? PolygonContourDirection.Clockwise
                    : PolygonContourDirection.CounterClockwise;
            }
            catch (StructuralAnalysisFormatException)
            {
                contourDirections[contourIndex] = PolygonContourDirection.Unknown;
            }
        }

        /// <summary>
        /// Returns the contour's X and Y lengths as tuples, in the order the points appear in the
        /// contour.
        /// </summary>
        private IList<(Length, Length)> CheckContourPoints(
            ExcelPolygonContour contour,
            ExcelSystemOfUnits unitSystem)
        {
            Guard.IsNotNull(contour, nameof(contour));
            Guard.IsDefined(unitSystem, nameof(unitSystem));
            // A polygon needs at least 3 points, so shorter contours are rejected here.
            Guard.HasAtLeastNElements(
                contour.Points,
                3,
                nameof(contour),
                "A shape contour string must have at least 3 points defined");

            IList<(Length, Length)> inputPoints = new List<(Length, Length)>();
            foreach (var point in contour.Points)
            {
                // X and Y are optional values. Both are checked before Value is read, so a missing
                // coordinate is reported through the guard rather than read.
                Guard.IsNotNull(point.X, nameof(point.X));
                Guard.IsNotNull(point.Y, nameof(point.Y));

                inputPoints.Add((point.X.Value, point.Y.Value));
            }

            return inputPoints;
        }
    }
}
