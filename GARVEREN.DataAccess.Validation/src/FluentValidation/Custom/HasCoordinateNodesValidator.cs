/*
 * Checks that the X, Y and Z coordinate arrays of the instance being validated form complete
 * points: either all three are absent or empty, or all three have the same length with every entry
 * usable. The property value passed in is not read; the checks go through the instance's
 * coordinate arrays, which the type constraint provides. The reason for a failure is written into
 * the {Message} placeholder, which is the whole message template.
 */
using System.Linq;
using FluentValidation;
using FluentValidation.Validators;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Extensions;

namespace GARVEREN.DataAccess.Validation.FluentValidation.Custom
{
    /// <summary>
    /// Validator for nodes which also contain points
    /// </summary>
    /// <typeparam name="TObject">The type of the object.</typeparam>
    /// <typeparam name="TValue">The type of the value.</typeparam>
    /// <seealso cref="FluentValidation.Validators.PropertyValidator{TObject,TValue}" />
    internal sealed class HasCoordinateNodesValidator<TObject, TValue> : PropertyValidator<TObject, TValue> where TObject : IExcelHasNodeCoordinates
    {
        public override string Name => "HasCoordinateNodesValidator";

        protected override string GetDefaultMessageTemplate(string errorCode)
        {
            return "{Message}";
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
            var instance = context.InstanceToValidate;
            // Null and zero-length arrays are treated the same, so an instance with no coordinates
            // at all is not an error.
            var xIsNullOrEmpty = instance.CoordinatesX == null || instance.CoordinatesX.Length == 0;
            var yIsNullOrEmpty = instance.CoordinatesY == null || instance.CoordinatesY.Length == 0;
            var zIsNullOrEmpty = instance.CoordinatesZ == null || instance.CoordinatesZ.Length == 0;

            var allAreEmpty = zIsNullOrEmpty && xIsNullOrEmpty && yIsNullOrEmpty;
            if (allAreEmpty)
            {
                return true;
            }

            // Reached only when at least one array has values; if any other one is null or empty
            // the point list is incomplete, and this is reported with the same message as a length
            // mismatch.
            var coordinatesSpecified = !zIsNullOrEmpty && !xIsNullOrEmpty && !yIsNullOrEmpty;
            if (!coordinatesSpecified)
            {
                context.MessageFormatter.AppendArgument("Message",
                    "The coordinate fields do not have an equal number of values.");
                return false;
            }

            // For example, X and Y with three values and Z with two fail here, since the third
            // point would have no Z coordinate.
            if (instance.CoordinatesX.Length != instance.CoordinatesY.Length
                || instance.CoordinatesX.Length != instance.CoordinatesZ.Length
                || instance.CoordinatesY.Length != instance.CoordinatesZ.Length)
            {
                context.MessageFormatter.AppendArgument("Message",
                    "The coordinate fields do not have an equal number of values.");
                return false;
            }

            // Entries are checked per axis, X first, and the first axis holding an entry that
            // UnitsNetEquals matches to null is named in the message.
            if (instance.CoordinatesX.Any(coordinate => coordinate.UnitsNetEquals(null)))
            {
                context.MessageFormatter.AppendArgument("Message",
                    "The field 'CoordinatesX' contains one or more values that could not be parsed as a number.");
                return false;
            }

            if (instance.CoordinatesY.Any(coordinate => coordinate.UnitsNetEquals(null)))
            {
                context.MessageFormatter.AppendArgument("Message",
                    "The field 'CoordinatesY' contains one or more values that could not be parsed as a number.");
                return false;
            }

            if (instance.CoordinatesZ.Any(coordinate => coordinate.UnitsNetEquals(null)))
            {
                context.MessageFormatter.AppendArgument("Message",
                    "The field 'CoordinatesZ' contains one or more values that could not be parsed as a number.");
                return false;
            }

            return true;
        }
    }
}
