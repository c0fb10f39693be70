/*
 * Formats a force-per-length load direction vector as one text cell "(x;y;z)". Metric gives
 * kilonewtons per metre and any other unit system gives kips per foot, with each component
 * formatted by the "0.######" pattern in invariant culture.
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
    internal sealed class ExcelLoadDirectionVectorForcePerLengthTypeWriter : IExcelTypeWriter
    {
        private readonly string format = "0.######";

        public Type ExcelType => typeof(ExcelLoadDirectionVector<ForcePerLength>);

        public object GetValueToWrite(object instance, object value, ExcelSystemOfUnits unitSystem)
        {
            ExcelLoadDirectionVector<ForcePerLength> loadDirectionVector = (ExcelLoadDirectionVector<ForcePerLength>)value;

            // Returns an empty string unless the value is non-null, has at least one component set
            // and belongs to an instance whose Direction is Vector. The instance is cast only
            // after the first two checks pass, and the cast throws if the instance does not
            // implement IExcelHasLoadDirectionVector.
            if (value != null && !AllAreNull(loadDirectionVector) && ((IExcelHasLoadDirectionVector<ForcePerLength>)instance).Direction == ExcelActionDirection.Vector)
            {
                if (unitSystem != ExcelSystemOfUnits.Metric)
                {
                    // A null component leaves its slot empty, so X and Z set with Y null gives
                    // "(x;;z)".
                    return $"({loadDirectionVector.X?.KilopoundsForcePerFoot.ToFormattedInvariantCultureString(format)};{loadDirectionVector.Y?.KilopoundsForcePerFoot.ToFormattedInvariantCultureString(format)};{loadDirectionVector.Z?.KilopoundsForcePerFoot.ToFormattedInvariantCultureString(format)})";
                }

                return $"({loadDirectionVector.X?.KilonewtonsPerMeter.ToFormattedInvariantCultureString(format)};{loadDirectionVector.Y?.KilonewtonsPerMeter.ToFormattedInvariantCultureString(format)};{loadDirectionVector.Z?.KilonewtonsPerMeter.ToFormattedInvariantCultureString(format)})";
            }

            return string.Empty;
                }

        private bool AllAreNull(ExcelLoadDirectionVector<ForcePerLength> value)
        {
            return value.X == null && value.Y == null && value.Z == null;
        }
    }
}
