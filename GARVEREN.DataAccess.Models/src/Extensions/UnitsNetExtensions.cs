/*
 * Compares UnitsNet quantities within a tolerance and builds quantities from plain doubles in
 * their base unit. UnitsNetSequenceEquals applies UnitsNetEquals pairwise, position by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Models.Infrastructure;
using UnitsNet;

namespace GARVEREN.DataAccess.Models.Extensions
{
    public static class UnitsNetExtensions
    {
        /// <summary>
        /// Values that are not quantities, and pairs where only one side is null, fall through to
        /// default equality.
        /// </summary>
        public static bool UnitsNetEquals<TUnit>(this TUnit value, TUnit other)
        {
            if (value == null && other == null)
            {
                return true;
            }

            if (value != null && other != null &&
                value is IQuantity valueQuantity &&
                other is IQuantity otherQuantity)
            {
                try
                {
                    // Converts other into value's unit before the absolute-tolerance comparison,
                    // so 1 m against 100 cm compares 1 with 1 and returns true.
                    var valueValue = (double)valueQuantity.Value;
                    var otherValue = otherQuantity.As(valueQuantity.Unit);

                    return Comparison.Equals(
                        valueValue,
                        otherValue,
                        ExcelConstants.DoubleComparisonDelta,
                        ComparisonType.Absolute);
                }
                catch (ArgumentException)
                {
                    // A conversion that throws ArgumentException counts as unequal and does not
                    // propagate.
                    return false;
                }
            }

            return EqualityComparer<TUnit>.Default.Equals(value, other);
        }

        public static bool UnitsNetSequenceEquals<TUnit>(this IEnumerable<TUnit> value, IEnumerable<TUnit> other)
        {
            if (value == null && other == null)
            {
                return true;
            }

            if (value == null || other == null)
            {
                return false;
            }

            // Each sequence is materialized once, so a lazy input is enumerated a single time; the
            // arrays are then compared by length and by position, so order matters.
            var valueArray = value.ToArray();
            var otherArray = other.ToArray();

            if (valueArray.Length != otherArray.Length)
            {
                return false;
            }

            for (int i = 0; i < valueArray.Length; i++)
            {
                var valueItem = valueArray[i];
                var otherItem = otherArray[i];

                if (!valueItem.UnitsNetEquals(otherItem))
                {
                    return false;
                }
            }

            return true;
        }

        public static TUnit CreateUnit<TUnit>(
            this double value)
            where TUnit : IQuantity
        {
            // Single throws unless exactly one registered quantity has TUnit as its value type.
            // The double is taken in that quantity's base unit, so 2.0.CreateUnit<Length>() gives
            // 2 metres.
            QuantityInfo quantityInfo = Quantity.Infos.Single(info => info.ValueType == typeof(TUnit));
            IQuantity quantity = Quantity.From(value, quantityInfo.BaseUnitInfo.Value);
            TUnit unitValue = (TUnit)quantity;
            return unitValue;
        }
    }
}
