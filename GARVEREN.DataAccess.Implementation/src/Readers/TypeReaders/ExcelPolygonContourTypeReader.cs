/*
 * Reads a cell array of polygon contours into ExcelPolygonContour objects, one per element. Blank
 * elements are kept as null entries so positions line up. Each contour string lists points
 * separated by '|', each point as two ';'-separated coordinates. Coordinates become millimetres
 * for metric workbooks and inches otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes.CrossSectionShape;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Extensions;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Readers.TypeReaders
{
    internal sealed class ExcelPolygonContourTypeReader : IExcelTypeReader
    {
        public Type ExcelType
        {
            get { return typeof(ExcelPolygonContour[]); }
        }

        public object SetValueToRead(object instance, object rawValue, ExcelSystemOfUnits unitSystem,
            IExcelObjectPropertyConfiguration property, List<ExcelValidationResult> validationResults)
        {
            this.GuardArguments(instance, rawValue, unitSystem, property, validationResults);

            // Null input returns null, while a value that is not an object array returns an empty
            // array.
            if (rawValue == null) return null;

            var result = new List<ExcelPolygonContour>();
            var resultSet = rawValue as object[];
            if (resultSet != null)
                foreach (string contour in resultSet)
                    result.Add(string.IsNullOrWhiteSpace(contour) ? null : this.ParseStringAsContour(contour, unitSystem));

            return result.ToArray();
        }

        private void GuardArguments(object instance, object rawValue, ExcelSystemOfUnits unitSystem,
            IExcelObjectPropertyConfiguration property, List<ExcelValidationResult> validationResults)
        {
            Guard.IsNotNull(instance, nameof(instance));
            Guard.IsDefined(unitSystem, nameof(unitSystem));
            Guard.IsNotNull(property, nameof(property));
            Guard.IsNotNull(validationResults, nameof(validationResults));
        }

        private ExcelPolygonContour ParseStringAsContour(string stringValue, ExcelSystemOfUnits unitSystem)
        {
            var contours = new List<ExcelPoint2D>();
            // Example: "0;0|100;0|100;50" in a metric workbook gives three points, the last at X
            // 100 mm, Y 50 mm.
            var sections = stringValue.Split(new char[] {'|'});
            foreach (var section in sections)
            {
                var numbers = section.Split(new char[] {';'});
                contours.Add(ParseStringPartAsPoints(numbers, unitSystem));
            }

            return new ExcelPolygonContour() {Points = contours.ToArray()};
        }

        private ExcelPoint2D ParseStringPartAsPoints(string[] values, ExcelSystemOfUnits unitSystem)
        {
            // A point with one or three coordinates fails this guard, and so does a trailing '|',
            // which leaves an empty section with one empty value.
            Guard.HasExactlyNElements(values, 2, nameof(values), "A contour point definition must have exactly 2 coordinates");
            var x = this.GetValue(values[0], unitSystem);
            var y = this.GetValue(values[1], unitSystem);
            return new ExcelPoint2D() {X = x, Y = y};
        }

        private Length? GetValue(string value, ExcelSystemOfUnits unit)
        {
            var parsedValue = value.ParseDoubleAsInvariant();
            // An unparseable coordinate becomes a null length instead of an error.
            return parsedValue.HasValue ? unit == ExcelSystemOfUnits.Metric ? Length.FromMillimeters(parsedValue.Value) : Length.FromInches(parsedValue.Value) : default(Length?);
        }
    }
}
