/*
 * Checks an array of curve shapes and fails at the first bad one, putting the reason into the
 * {Error} placeholder of the message. A null array fails outright. Otherwise each element must be
 * non-null, must not be a polyline, must give a positive node count if it is a spline, and must
 * have a shape set. Only the first failure's reason is reported, because each check returns at
 * once.
 */
using FluentValidation.Validators;

using FluentValidation;
using GARVEREN.DataAccess.Models.Subtypes;
using ExcelCurveGeometricalShape = GARVEREN.DataAccess.Models.Enums.ExcelCurveGeometricalShape;
using GARVEREN.DataAccess.Models.Extensions;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Custom
{
    /// <summary>
    /// Validator for an Excel Curve Shape
    /// </summary>
    /// <typeparam name="TObject">The type of the object.</typeparam>
    /// <typeparam name="TValue">The type of the value.</typeparam>
    /// <seealso cref="FluentValidation.Validators.PropertyValidator{TObject,TValue}" />
    internal sealed class CurveShapesValidator<TObject, TValue> : PropertyValidator<TObject, TValue>
    {
        public override string Name => "CurveShapesValidator";

        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "Error parsing {PropertyName}: {Error}";
        }

        /// <summary>
        /// Determines whether the specified context is valid.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="propertyValue">The property value.</param>
        /// <returns>
        ///   <c>true</c> if the specified context is valid; otherwise, <c>false</c>.
        /// </returns>
        public override bool IsValid(ValidationContext<TObject> context, TValue propertyValue)
        {
            // A missing array counts as an error here rather than being skipped, unlike the
            // validators that pass on null.
            if (propertyValue == null)
            {
                context.MessageFormatter.AppendArgument("Error", "No shapes were provided");
                return false;
            }

            var shapes = propertyValue as ExcelCurveShape[];

            foreach (var shape in shapes)
            {
                if (shape == null)
                {
                    context.MessageFormatter.AppendArgument("Error", "No shape was provided");
                    return false;
                }

                if (shape.Shape == ExcelCurveGeometricalShape.Polyline)
                {
                    context.MessageFormatter.AppendArgument("Error", "Polyline is not allowed as a shape");
                    return false;
                }

                // A spline with NumberOfNodes of 0 or below fails; other shapes ignore the node
                // count.
                if (shape.Shape == ExcelCurveGeometricalShape.Spline && shape.NumberOfNodes <= 0)
                {
                    context.MessageFormatter.AppendArgument("Error", "Spline does not have number of nodes specified");
                    return false;
                }

                // An unset shape equals neither Polyline nor Spline, so it passes the two checks
                // above and is caught here.
                if (shape.Shape == null)
                {
                    context.MessageFormatter.AppendArgument("Error", "A valid shape is required.");
                    return false;
                }
            }
            // Also reached for an empty array, which therefore counts as valid.
            return true;
        }
    }
}
