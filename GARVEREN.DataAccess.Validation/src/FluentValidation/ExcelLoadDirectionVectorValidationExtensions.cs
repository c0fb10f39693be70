/*
 * Adds FluentValidation rules to load objects read from Excel, so that a load is given either by a
 * scalar Value or by an X;Y;Z direction vector, depending on Direction. ValidateDirectionVector
 * handles objects with one force vector. ValidateDirectionVectors handles line loads with two
 * force-per-length vectors and a Value2, where the second value or vector depends on whether
 * Distribution is Trapezoidal or Uniform. Both methods add pairs of opposite When blocks to the
 * validator they are given. For trapezoidal vector loads, a private helper chain converts
 * components to kilonewtons per metre and looks for one factor that links the two vectors.
 */
using FluentValidation;
using GARVEREN.DataAccess.Excel;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Extensions;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using UnitsNet;

namespace GARVEREN.DataAccess.Validation.FluentValidation
{
    internal static class ExcelLoadDirectionVectorValidationExtensions
    {
        /// <summary>
        /// string.Format fills {0} with the vector label and {1} with the missing axis, for example
        /// "Vector 2" and "Z".
        /// </summary>
        const string vectorMessage = "{0} is not correct. The {1} part was not found. Make sure to specify all 3 parts (X;Y;Z)";
        const string vectorMustBeNullMessage = "{0} can't have a value when Direction is anything but 'Vector'";
        /// <summary>
        /// This message is passed to WithMessage without formatting because {PropertyName} is a
        /// FluentValidation placeholder, and string.Format would throw a FormatException on a
        /// non-numeric placeholder.
        /// </summary>
        const string valueMustBeNullMessage = "{PropertyName} can't have a value when Direction is 'Vector'";

        public static void ValidateDirectionVector<TExcelObject>(this ExcelBaseValidator<TExcelObject> validator)
            where TExcelObject : ExcelObjectBase, IExcelObject, IExcelHasLoadDirectionVector<Force>, IExcelModuleObject
        {
            // The two When conditions on Direction are opposites, so one rule set applies to every
            // instance. Vector mode forbids Value and needs all three components, while scalar
            // mode forbids every component and needs Value.
            validator.When(
                instance => instance.Direction == ExcelActionDirection.Vector,
                () =>
                {
                    validator.RuleFor(instance => instance.Value).Null().WithMessage(valueMustBeNullMessage);
                    validator.RuleFor(instance => instance.DirectionVector.X).NotNull().WithMessage(string.Format(vectorMessage, "Vector", "X"));
                    validator.RuleFor(instance => instance.DirectionVector.Y).NotNull().WithMessage(string.Format(vectorMessage, "Vector", "Y"));
                    validator.RuleFor(instance => instance.DirectionVector.Z).NotNull().WithMessage(string.Format(vectorMessage, "Vector", "Z"));
                });
            validator.When(
                instance => instance.Direction != ExcelActionDirection.Vector,
                () =>
                {
                    validator.RuleFor(instance => instance.DirectionVector)
                        .Must(value => value.X == null && value.Y == null && value.Z == null)
                        .WithMessage(string.Format(vectorMustBeNullMessage, "Vector"));
                    validator.RuleFor(instance => instance.Value).NotNull();
                });
        }

        /// <summary>
        /// This has the same split as ValidateDirectionVector, extended to a pair of line-load
        /// values and vectors, where Value2 and DirectionVector2 are only demanded for a
        /// trapezoidal distribution.
        /// </summary>
        public static void ValidateDirectionVectors<TExcelObject>(this ExcelBaseValidator<TExcelObject> validator)
            where TExcelObject : ExcelObjectBase, IExcelObject, IExcelHasLoadDirectionVectors<ForcePerLength>, IExcelModuleObject
        {
            validator.When(
                instance => instance.Direction == ExcelActionDirection.Vector,
                () =>
                {
                    validator.RuleFor(instance => instance.Value).Null().WithMessage(valueMustBeNullMessage);
                    validator.RuleFor(instance => instance.Value2).Null().WithMessage(valueMustBeNullMessage);
                    validator.RuleFor(instance => instance.DirectionVector.X).NotNull().WithMessage(string.Format(vectorMessage, "Vector 1", "X"));
                    validator.RuleFor(instance => instance.DirectionVector.Y).NotNull().WithMessage(string.Format(vectorMessage, "Vector 1", "Y"));
                    validator.RuleFor(instance => instance.DirectionVector.Z).NotNull().WithMessage(string.Format(vectorMessage, "Vector 1", "Z"));
                    // The second-vector components go through IsRequiredWhen with the trapezoidal
                    // condition, so only trapezoidal loads are tied to them.
                    validator.RuleFor(instance => instance.DirectionVector2.X)
                        .IsRequiredWhen(instance => instance.Distribution == ExcelCurveDistribution.Trapezoidal)
                        .WithMessage(string.Format(vectorMessage, "Vector 2", "X"));
                    validator.RuleFor(instance => instance.DirectionVector2.Y)
                        .IsRequiredWhen(instance => instance.Distribution == ExcelCurveDistribution.Trapezoidal)
                        .WithMessage(string.Format(vectorMessage, "Vector 2", "Y"));
                    validator.RuleFor(instance => instance.DirectionVector2.Z)
                        .IsRequiredWhen(instance => instance.Distribution == ExcelCurveDistribution.Trapezoidal)
                        .WithMessage(string.Format(vectorMessage, "Vector 2", "Z"));
                    // The parallel check runs only for trapezoidal loads. For uniform loads, this
                    // rule passes PerformsActionWhen an action that replaces DirectionVector2 with
                    // a new empty vector.
                    validator.RuleFor(instance => instance.DirectionVector2)
                        .Must((instance, value, context) => AreDirectionVectorsParallel(instance.DirectionVector, value))
                        .When(instance => instance.Distribution == ExcelCurveDistribution.Trapezoidal)
                        .WithMessage("When distribution is 'Trapez' and Direction is 'Vector', both vectors have to be parallel to each other.")
                        .PerformsActionWhen(
                            instance => instance.Distribution == ExcelCurveDistribution.Uniform,
                            instance => instance.DirectionVector2 = new ExcelLoadDirectionVector<ForcePerLength>());
                });
            validator.When(
                instance => instance.Direction != ExcelActionDirection.Vector,
                () =>
                {
                    validator.RuleFor(instance => instance.DirectionVector)
                        .Must(value => value.X == null && value.Y == null && value.Z == null)
                        .WithMessage(string.Format(vectorMustBeNullMessage, "Vector 1"));
                    validator.RuleFor(instance => instance.DirectionVector2)
                        .Must(value => value.X == null && value.Y == null && value.Z == null)
                        .WithMessage(string.Format(vectorMustBeNullMessage, "Vector 2"));
                    validator.RuleFor(instance => instance.Value).NotNull();
                    // Value2 is required via IsRequiredWhen for trapezoidal loads, and the chained
                    // action sets it to null for uniform loads.
                    validator.RuleFor(instance => instance.Value2)
                        .IsRequiredWhen(instance => instance.Distribution == ExcelCurveDistribution.Trapezoidal)
                        .PerformsActionWhen(
                            instance => instance.Distribution == ExcelCurveDistribution.Uniform,
                            instance => instance.Value2 = null);
                });
        }

        /// <summary>
        /// The method looks for one factor k with vector1 = k × vector2 on every axis. For example,
        /// (2,4,6) against (1,2,3) gives k = 2, and 4 = 2·2 and 6 = 2·3 both hold.
        /// </summary>
        private static bool AreDirectionVectorsParallel(ExcelLoadDirectionVector<ForcePerLength> vector1, ExcelLoadDirectionVector<ForcePerLength> vector2)
        {
            // A missing component makes the pair non-parallel, so the ratios below are only
            // computed on complete vectors.
            var hasInvalidVector = CheckVectorsValidity(vector1, vector2);
            if (hasInvalidVector)
            {
                return false;
            }

            var x1 = vector1.X?.KilonewtonsPerMeter ?? 0;
            var x2 = vector2.X?.KilonewtonsPerMeter ?? 0;
            var y1 = vector1.Y?.KilonewtonsPerMeter ?? 0;
            var y2 = vector2.Y?.KilonewtonsPerMeter ?? 0;
            var z1 = vector1.Z?.KilonewtonsPerMeter ?? 0;
            var z2 = vector2.Z?.KilonewtonsPerMeter ?? 0;
            if (x2 == 0 && y2 == 0 && z2 == 0)
            {
                // An all-zero second vector is the first one scaled by 0, as long as the first is not all zeros.
                return x1 != 0 || y1 != 0 || z1 != 0;
            }

            // A ratio of 0/0 gives NaN and fixes no factor, so the next axis is tried. A nonzero
            // value over zero gives infinity, which is not NaN and goes straight to the comparison
            // branch. For example, (0,4,6) against (0,2,3) gives NaN on X and then 2 on Y, and
            // then X checks 0 = 2·0 and Z checks 6 = 2·3.
            var scalar = x1 / x2;
            if (double.IsNaN(scalar))
            {
                scalar = y1 / y2;
            }
            else
            {
                // The factor comes from X here, so Y and Z must match it. A negative factor still
                // counts as parallel: (2,4,6) against (-1,-2,-3) gives -2.
                return AreEqual(scalar, y1, y2) && AreEqual(scalar, z1, z2);
            }

            if (double.IsNaN(scalar))
            {
                scalar = z1 / z2;
            }
            else
            {
                return AreEqual(scalar, x1, x2) && AreEqual(scalar, z1, z2);
            }

            // NaN at this point means that X, Y and Z all gave 0/0, so no factor could be found.
            if (double.IsNaN(scalar))
            {
                return false;
            }

            // The factor comes from Z, and X and Y were both 0/0, so their checks compare zero
            // with zero.
            return AreEqual(scalar, y1, y2) && AreEqual(scalar, x1, x2);
        }

        /// <summary>
        /// The method returns true when any of the six components is null, so a true result marks
        /// the pair as unusable.
        /// </summary>
        private static bool CheckVectorsValidity(
            ExcelLoadDirectionVector<ForcePerLength> vector1,
            ExcelLoadDirectionVector<ForcePerLength> vector2)
        {
            return vector1.X == null
                   || vector1.Y == null
                   || vector1.Z == null
                   || vector2.X == null
                   || vector2.Y == null
                   || vector2.Z == null;
        }

        /// <summary>
        /// The check tests value1 = scalar × value2 using UnitsNetEquals instead of ==, so the
        /// result follows that extension's equality for doubles.
        /// </summary>
        private static bool AreEqual(double scalar, double value1, double value2)
        {
            return value1.UnitsNetEquals(scalar * value2);
        }
    }
}
