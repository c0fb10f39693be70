/*
 * Reads the load definition of a free surface action from its cell text, either as one constant
 * pressure or as up to three pairs of a 'C'-prefixed index and a pressure. The text is split on
 * ';' and ':' and every piece is trimmed, so "C1:5; C2:10" becomes [C1, 5, C2, 10]. The three
 * variable setters must run in order, each filling its pair and clearing the later ones. Pressures
 * are kilonewtons per square metre in metric workbooks and kips per square foot otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Extensions;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Readers.TypeReaders
{
    internal sealed class ExcelStructuralSurfaceActionFreeLoadDefinitionTypeReader : IExcelTypeReader
    {
        public Type ExcelType
        {
            get { return typeof(ExcelStructuralSurfaceActionFreeLoadDefinition); }
        }

        public object SetValueToRead(object instance, object rawValue, ExcelSystemOfUnits unitSystem,
            IExcelObjectPropertyConfiguration property, List<ExcelValidationResult> validationResults)
        {
            Guard.IsDefined(unitSystem, nameof(unitSystem));

            var surface = Guard.IsOfType<ExcelStructuralSurfaceActionFree>(Guard.IsNotNull(instance, nameof(instance)), nameof(instance));
            // The instance's existing definition is updated in place. A null cell returns it
            // unchanged, or a new empty one, and never null.
            var result = surface.Q ?? new ExcelStructuralSurfaceActionFreeLoadDefinition();
            if (rawValue == null) return result;

            var stringValue = rawValue as string;
            // A non-string value is ignored and the definition is returned as it stands.
            if (stringValue != null)
            {
                var definitionParts = stringValue
                    .Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries)
                    .SelectMany(part => part.Trim().Split(new char[] {':'}, StringSplitOptions.RemoveEmptyEntries))
                    .Select(entry => entry.Trim())
                    .ToArray();

                // A single part is a constant. Empty text, or text made only of separators, gives
                // zero parts, so every variable setter skips and the result stays unchanged.
                if (definitionParts.Length == 1)
                    SetConstant(definitionParts, unitSystem, result);
                else
                {
                    SetVariableFirst(definitionParts, unitSystem, result);
                    SetVariableSecond(definitionParts, unitSystem, result);
                    SetVariableThird(definitionParts, unitSystem, result);
                }
            }

            return result;
        }

        private void SetConstant(string[] contents, ExcelSystemOfUnits unitSystem, ExcelStructuralSurfaceActionFreeLoadDefinition value)
        {
            // An unparseable constant still overwrites ValueFirst, with null, and every pair is
            // cleared.
            value.ValueFirst = GetUnit(contents[0], unitSystem);
            value.IndexFirst = default(int?);
            value.ValueSecond = default(Pressure?);
            value.IndexSecond = default(int?);
            value.ValueThird = default(Pressure?);
            value.IndexThird = default(int?);
        }

        private void SetVariableFirst(string[] contents, ExcelSystemOfUnits unitSystem, ExcelStructuralSurfaceActionFreeLoadDefinition value)
        {
            // A pair is applied whenever enough parts exist, even if its index or value fails to
            // parse; a part that fails becomes null. With 3 parts, only the first pair is set.
            if (contents.Length >= 2)
            {
                value.IndexFirst = GetIndex(contents[0]);
                value.ValueFirst = GetUnit(contents[1], unitSystem);
                value.ValueSecond = default(Pressure?);
                value.IndexSecond = default(int?);
                value.ValueThird = default(Pressure?);
                value.IndexThird = default(int?);
            }
        }

        private void SetVariableSecond(string[] contents, ExcelSystemOfUnits unitSystem, ExcelStructuralSurfaceActionFreeLoadDefinition value)
        {
            if (contents.Length >= 4)
            {
                value.IndexSecond = GetIndex(contents[2]);
                value.ValueSecond = GetUnit(contents[3], unitSystem);
                value.ValueThird = default(Pressure?);
                value.IndexThird = default(int?);
            }
        }

        private void SetVariableThird(string[] contents, ExcelSystemOfUnits unitSystem, ExcelStructuralSurfaceActionFreeLoadDefinition value)
        {
            // Parts beyond the sixth are ignored.
            if (contents.Length >= 6)
            {
                value.IndexThird = GetIndex(contents[4]);
                value.ValueThird = GetUnit(contents[5], unitSystem);
            }
        }

        private int? GetIndex(string value)
        {
            // Only a 'C' or 'c' prefix counts: "C3" gives 3, "X3" gives null, and a bare "C" gives
            // null because the empty remainder does not parse.
            if (!value.StartsWith("C", StringComparison.InvariantCultureIgnoreCase)) return default(int?);

            var index = int.TryParse(value.Substring(1), out var result) ? result : default(int?);
            return index;
        }

        private Pressure? GetUnit(string value, ExcelSystemOfUnits units)
        {
            var parsedValue = value.ParseDoubleAsInvariant();
            // Example: 2.5 becomes 2.5 kN/m² in a metric workbook and 2.5 kip/ft² otherwise.
            return parsedValue.HasValue ? units == ExcelSystemOfUnits.Metric ? Pressure.FromKilonewtonsPerSquareMeter(parsedValue.Value) : Pressure.FromKilopoundsForcePerSquareFoot(parsedValue.Value) : default(Pressure?);
        }
    }
}
