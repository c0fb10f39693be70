/*
 * Reads a point-load direction vector from "(x;y;z)" text into Force components, in kilonewtons
 * for metric units and in kilopounds-force otherwise. ParseValue fills a vector that is created up
 * front. That empty vector is returned as it is when the raw value is null, is not a string, is
 * blank, or the instance's Direction is not Vector. This reader never adds a validation result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Interfaces;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.Infrastructure.Extensions;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Readers.TypeReaders
{
    /// <summary>
    /// Class that represents the ExcelLoadDirecitonVectorReader for Force
    /// </summary>
    internal sealed class ExcelLoadDirectionVectorForceTypeReader : IExcelTypeReader
    {
        public Type ExcelType => typeof(ExcelLoadDirectionVector<Force>);

        public object SetValueToRead(object instance, object rawValue, ExcelSystemOfUnits unitSystem, IExcelObjectPropertyConfiguration property, List<ExcelValidationResult> validationResults)
        {
            var result = new ExcelLoadDirectionVector<Force>();
            if (rawValue == null)
            {
                return result;
            }

            var value = rawValue as string;
            // The || short-circuits, so the instance is cast and its Direction read only for
            // non-blank text. A non-string raw value becomes null through as and returns the empty
            // vector.
            if (string.IsNullOrWhiteSpace(value) || ((IExcelHasLoadDirectionVector<Force>)instance).Direction != ExcelActionDirection.Vector)
            {
                return result;
            }

            // ParseValue writes into result in place, so the vector created above is the one
            // returned.
            ParseValue(value, result, unitSystem);

            return result;
        }

        private void ParseValue(string value, ExcelLoadDirectionVector<Force> result, ExcelSystemOfUnits unitSystem)
        {
            // A part that does not parse becomes 0, so "(10;x;-5)" in metric gives 10 kN, 0 kN and
            // -5 kN. Fewer than three parts make the indexing below throw, and extra parts are
            // ignored.
            var parts = value.Trim('(', ')').Split(';').Select(part => part.ParseDoubleAsInvariant() ?? default).ToArray();

            result.X = new Force?((unitSystem == ExcelSystemOfUnits.Metric) ? Force.FromKilonewtons(parts[0]) : Force.FromKilopoundsForce(parts[0]));
            result.Y = new Force?((unitSystem == ExcelSystemOfUnits.Metric) ? Force.FromKilonewtons(parts[1]) : Force.FromKilopoundsForce(parts[1]));
            result.Z = new Force?((unitSystem == ExcelSystemOfUnits.Metric) ? Force.FromKilonewtons(parts[2]) : Force.FromKilopoundsForce(parts[2]));
        }
    }
}
