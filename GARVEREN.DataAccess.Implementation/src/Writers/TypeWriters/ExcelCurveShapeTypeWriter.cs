/*
 * Turns an array of curve shapes into one text cell. Each shape becomes its mapped enum text, and
 * Spline shapes are followed by a dash and their node count; the parts are joined with semicolons.
 */
using System;
using System.Linq;
using GARVEREN.Infrastructure;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Implementation.Writers.TypeWriters
{
    internal sealed class ExcelCurveShapeTypeWriter : IExcelTypeWriter
    {
        private readonly IExcelEnumToStringMapper enumMapper;

        public ExcelCurveShapeTypeWriter(IExcelEnumToStringMapper enumMapper)
        {
            this.enumMapper = Guard.IsNotNull(enumMapper, nameof(enumMapper));
        }

        public Type ExcelType => typeof(ExcelCurveShape[]);

        public object GetValueToWrite(object instance, object value, ExcelSystemOfUnits unitSystem)
        {
            if (value == null)
            {
                return null;
            }

            ExcelCurveShape[] shapes = (ExcelCurveShape[])value;
            // A Spline with 4 nodes followed by a non-spline shape gives "<spline text>-4;<other
            // text>", and an empty array gives an empty string.
            string[] curveShapes = shapes.Select(shape => shape.Shape == ExcelCurveGeometricalShape.Spline ? $"{enumMapper.EnumToString(shape.Shape)}-{shape.NumberOfNodes}" : enumMapper.EnumToString(shape.Shape)).ToArray();
            return string.Join(";", curveShapes);
        }
    }

}
