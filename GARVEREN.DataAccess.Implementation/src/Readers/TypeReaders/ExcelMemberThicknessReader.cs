/*
 * Parses a surface member's thickness cell into an ExcelMemberThickness, either as one constant
 * thickness or as up to three point/thickness pairs. The text is split on ';' into sections and
 * each section on ':', so "P1:200;P2:150;P3:100" becomes the flat list [P1, 200, P2, 150, P3,
 * 100]. The three variable setters must run in order: each writes its pair and clears the later
 * ones. A later setter's values survive only if its own pair parses. Numbers are read as
 * millimetres in metric workbooks and as inches otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Extensions;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Readers.TypeReaders
{
    internal sealed class ExcelMemberThicknessReader : IExcelTypeReader
    {
        public Type ExcelType
        {
            get { return typeof(ExcelMemberThickness); }
        }

        public object SetValueToRead(object instance, object rawValue, ExcelSystemOfUnits unitSystem,
            IExcelObjectPropertyConfiguration property, List<ExcelValidationResult> validationResults)
        {
            var stringValue = rawValue as string;
            // Blank or non-string input returns null before any argument checks run or the
            // instance is touched.
            if (stringValue == null || string.IsNullOrWhiteSpace(stringValue)) return null;

            var surface = GuardArgumentsAndCastInstance(instance, rawValue, unitSystem, property, validationResults);
            // Reusing the instance's existing thickness means that any field a setter skips keeps
            // its earlier value.
            var result = surface.Thickness ?? new ExcelMemberThickness();

            var sections = stringValue.Split(new char[] {';'}, StringSplitOptions.RemoveEmptyEntries);
            var parts = sections.SelectMany(part => part.Split(new char[] {':'}, StringSplitOptions.RemoveEmptyEntries))
                .ToArray();
            // Exactly one part means a constant. Input such as ";;" yields zero parts and falls
            // into the variable branch, where every setter returns early and the result is
            // unchanged.
            if (parts.Length == 1)
                SetConstantThickness(parts, unitSystem, result);
            else
            {
                // For "P1:200;P2:abc", the first setter sets P1 and 200 mm, and the second finds
                // "abc" unparseable, so the second pair stays cleared.
                SetVariableThicknessFirst(parts, unitSystem, result);
                SetVariableThicknessSecond(parts, unitSystem, result);
                SetVariableThicknessThird(parts, sections, unitSystem, result);
            }

            return result;
        }

        private ExcelStructuralSurfaceMember GuardArgumentsAndCastInstance(object instance, object rawValue,
            ExcelSystemOfUnits unitSystem, IExcelObjectPropertyConfiguration property,
            List<ExcelValidationResult> validationResults)
        {
            Guard.IsDefined(unitSystem, nameof(unitSystem));
            Guard.IsNotNull(property, nameof(property));
            Guard.IsNotNull(validationResults, nameof(validationResults));

            return Guard.IsOfType<ExcelStructuralSurfaceMember>(Guard.IsNotNull(instance, nameof(instance)), nameof(instance));
        }

        private void SetConstantThickness(string[] contents, ExcelSystemOfUnits unitSystem, ExcelMemberThickness result)
        {
            // If the number does not parse, nothing is changed, including any earlier point
            // values.
            var parsedValue = contents[0].ParseDoubleAsInvariant();
            if (parsedValue.HasValue)
            {
                result.ThicknessFirst = ConversionImperialMetricForImport(parsedValue.Value, unitSystem);
                result.PointFirst = null;
                result.PointSecond = null;
                result.PointThird = null;
                result.ThicknessSecond = null;
                result.ThicknessThird = null;
            }
        }

        private void SetVariableThicknessFirst(string[] contents, ExcelSystemOfUnits unitSystem,
            ExcelMemberThickness result)
        {
            // With an odd count such as 3 parts, only the first pair is applied and the trailing
            // name is ignored.
            if (contents.Length < 2) return;

            var thicknessFirst = contents[1].ParseDoubleAsInvariant();
            if (thicknessFirst.HasValue)
            {
                // Point names are trimmed, and only the parse of the number decides whether the
                // pair is applied.
                result.PointFirst = contents[0].Trim();
                result.ThicknessFirst = ConversionImperialMetricForImport(thicknessFirst.Value, unitSystem);
                result.PointSecond = null;
                result.PointThird = null;
                result.ThicknessSecond = null;
                result.ThicknessThird = null;
            }
        }

        private void SetVariableThicknessSecond(string[] contents, ExcelSystemOfUnits unitSystem,
            ExcelMemberThickness result)
        {
            if (contents.Length < 4) return;

            var thicknessSecond = contents[3].ParseDoubleAsInvariant();
            if (thicknessSecond.HasValue)
            {
                result.PointSecond = contents[2].Trim();
                result.ThicknessSecond = ConversionImperialMetricForImport(thicknessSecond.Value, unitSystem);
                result.ThicknessThird = null;
                result.PointThird = null;
            }
        }

        private void SetVariableThicknessThird(string[] contents, string[] parts, ExcelSystemOfUnits unitSystem,
            ExcelMemberThickness result)
        {
            // Parts beyond the sixth are ignored.
            if (contents.Length < 6) return;

            var thicknessThird = contents[5].ParseDoubleAsInvariant();
            if (thicknessThird.HasValue)
            {
                result.PointThird = contents[4].Trim();
                result.ThicknessThird = ConversionImperialMetricForImport(thicknessThird.Value, unitSystem);
            }
        }

        private Length ConversionImperialMetricForImport(double input, ExcelSystemOfUnits unit)
        {
            // Example: 12.5 becomes 12.5 mm in a metric workbook and 12.5 in otherwise.
            return unit == ExcelSystemOfUnits.Metric ? Length.FromMillimeters(input) : Length.FromInches(input);
        }
    }
}
