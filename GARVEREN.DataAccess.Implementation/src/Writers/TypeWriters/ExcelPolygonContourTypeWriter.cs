/*
 * Writes polygon contours as an array of strings, one per contour. Each string lists the contour's
 * points as "x;y" pairs joined by '|', with lengths in millimetres for Metric and in inches
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Exceptions;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes.CrossSectionShape;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Writers.TypeWriters
{
    internal sealed class ExcelPolygonContourTypeWriter : IExcelTypeWriter
    {
        public Type ExcelType => typeof(ExcelPolygonContour[]);

        public object GetValueToWrite(object instance, object value, ExcelSystemOfUnits unitSystem)
        {
            if (value == null)
            {
                return null;
            }

            if (value is ExcelPolygonContour[] contours)
            {
                List<string> result = new List<string>();
                foreach (ExcelPolygonContour contour in contours)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (ExcelPoint2D point in contour.Points)
                    {
                        // Every point appends a trailing '|', and the last one is trimmed below.
                        // Metric points (0, 0) and (100 mm, 0) give "0;0|100;0", and a contour
                        // with no points gives an empty string.
                        sb.Append($"{GetValue(point.X, unitSystem)};{GetValue(point.Y, unitSystem)}|");
                    }

                    result.Add(sb.ToString().TrimEnd('|'));
                }

                return result.ToArray();
            }

            // Any value other than an ExcelPolygonContour array is rejected with a format
            // exception that wraps an ArgumentException.
            throw new StructuralAnalysisFormatException(new ArgumentException($"'{value.GetType().Name} is not supported in {nameof(ExcelPolygonContourTypeWriter)}"));
        }

        public double GetValue(Length? value, ExcelSystemOfUnits units)
        {
            Guard.IsNotNull(value, nameof(value));

            if (units != ExcelSystemOfUnits.Metric)
            {
                return value.Value.Inches;
            }

            return value.Value.Millimeters;
        }
    }
}
