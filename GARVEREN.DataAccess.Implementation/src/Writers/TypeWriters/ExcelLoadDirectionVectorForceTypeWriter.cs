/*
 * Formats a force load direction vector as one text cell "(x;y;z)". Metric gives kilonewtons and
 * any other unit system gives kips, with each component formatted by the "0.######" pattern in
 * invariant culture.
 */
using System;
using GARVEREN.Infrastructure.Extensions;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.DataAccess.Models.Interfaces;
using UnitsNet;
using UnitsNet.Units;

namespace GARVEREN.DataAccess.Implementation.Writers.TypeWriters
{
    internal sealed class ExcelLoadDirectionVectorForceTypeWriter : IExcelTypeWriter
    {
        private readonly string format = "0.######";

        public Type ExcelType => typeof(ExcelLoadDirectionVector<Force>);

        public object GetValueToWrite(object instance, object value, ExcelSystemOfUnits unitSystem)
        {
            ExcelLoadDirectionVector<Force> loadDirectionVector = (ExcelLoadDirectionVector<Force>)value;

            // Returns an empty string unless the value is non-null, has at least one component set
            // and belongs to an instance whose Direction is Vector. The instance is cast only
            // after the first two checks pass, and the cast throws if the instance does not
            // implement the interface.
            if ((value != null && !AllAreNull(loadDirectionVector)) && ((IExcelHasLoadDirectionVector<Force>)instance).Direction == ExcelActionDirection.Vector)
            {
                if (unitSystem != ExcelSystemOfUnits.Metric)
                {
                    // A null component leaves its slot empty, so only X set gives "(x;;)".
                    return $"({loadDirectionVector.X?.KilopoundsForce.ToFormattedInvariantCultureString(format)};{loadDirectionVector.Y?.KilopoundsForce.ToFormattedInvariantCultureString(format)};{loadDirectionVector.Z?.KilopoundsForce.ToFormattedInvariantCultureString(format)})";
                }

                return $"({loadDirectionVector.X?.Kilonewtons.ToFormattedInvariantCultureString(format)};{loadDirectionVector.Y?.Kilonewtons.ToFormattedInvariantCultureString(format)};{loadDirectionVector.Z?.Kilonewtons.ToFormattedInvariantCultureString(format)})";
            }

            return string.Empty;
        }

        private bool AllAreNull(ExcelLoadDirectionVector<Force> value)
        {
            return value.X == null && value.Y == null && value.Z == null;
        }
    }
}
