/*
 * Reads a line-load direction vector from cell text of the form "(x;y;z)". Each component becomes
 * a ForcePerLength, in kilonewtons per metre for metric units and in kilopounds-force per foot
 * otherwise. The instance must implement IExcelHasLoadDirectionVector<ForcePerLength>, because its
 * Direction decides whether the cell is used at all. Empty input gives an empty vector rather than
 * null, and no validation results are added.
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
    /// Class that represents the ExcelLoadDirectionVectorReader for ForcePerLength
    /// </summary>
    internal sealed class ExcelLoadDirectionVectorForcePerLengthTypeReader : IExcelTypeReader
    {
        public Type ExcelType => typeof(ExcelLoadDirectionVector<ForcePerLength>);

        public object SetValueToRead(object instance, object rawValue, ExcelSystemOfUnits unitSystem, IExcelObjectPropertyConfiguration property, List<ExcelValidationResult> validationResults)
        {
            // Direction is read only when rawValue is non-null, and the cast throws for an
            // instance that lacks the interface. Any direction other than Vector discards the
            // cell.
            if (rawValue == null || ((IExcelHasLoadDirectionVector<ForcePerLength>)instance).Direction != ExcelActionDirection.Vector)
            {
                return new ExcelLoadDirectionVector<ForcePerLength>();
            }

            // A raw value that is not a string becomes null through as, so it also yields an empty
            // vector.
            var value = rawValue as string;
            return string.IsNullOrWhiteSpace(value)
                ? new ExcelLoadDirectionVector<ForcePerLength>()
                : ParseValue(value, unitSystem);
        }

        private ExcelLoadDirectionVector<ForcePerLength> ParseValue(string value, ExcelSystemOfUnits unitSystem)
        {
            ExcelLoadDirectionVector<ForcePerLength> result = new ExcelLoadDirectionVector<ForcePerLength>();

            // Only the outer parentheses are trimmed. A part for which ParseDoubleAsInvariant
            // returns null becomes 0, so "(1.5;2;-3)" gives 1.5, 2 and -3. Fewer than three parts
            // make the indexing below throw, and parts beyond the third are ignored.
            var parts = value.Trim('(', ')').Split(';').Select(part => part.ParseDoubleAsInvariant() ?? default).ToArray();

            // Every unit system other than Metric is read as imperial.
            result.X = new ForcePerLength?((unitSystem == ExcelSystemOfUnits.Metric) ? ForcePerLength.FromKilonewtonsPerMeter(parts[0]) : ForcePerLength.FromKilopoundsForcePerFoot(parts[0]));
            result.Y = new ForcePerLength?((unitSystem == ExcelSystemOfUnits.Metric) ? ForcePerLength.FromKilonewtonsPerMeter(parts[1]) : ForcePerLength.FromKilopoundsForcePerFoot(parts[1]));
            result.Z = new ForcePerLength?((unitSystem == ExcelSystemOfUnits.Metric) ? ForcePerLength.FromKilonewtonsPerMeter(parts[2]) : ForcePerLength.FromKilopoundsForcePerFoot(parts[2]));

            return result;
        }
    }
}
