/*
 * Writes a surface member's thickness as cell text, in millimetres for Metric and in inches
 * otherwise. A Constant distribution gives a single number. DirectionXY gives three
 * point:thickness pairs and every other distribution two pairs, with the pairs separated by
 * semicolons.
 */
using System;
using UnitsNet;
using UnitsNet.Units;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Extensions;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.StructuralElements;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Implementation.Writers.TypeWriters
{
    internal sealed class ExcelMemberThicknessTypeWriter : IExcelTypeWriter
    {
        public Type ExcelType => typeof(ExcelMemberThickness);

        public object GetValueToWrite(object instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // Both checks run even when value is null, so a null instance or an undefined unit
            // system fails although nothing would be written.
            Guard.IsNotNull(instance, nameof(instance));
            Guard.IsDefined(unitSystem, nameof(unitSystem));

            if (value != null)
            {
                return ComposeStringToWrite(instance, value, unitSystem);
            }

            return null;
        }

        private string ComposeStringToWrite(object instance, object value, ExcelSystemOfUnits unitSystem)
        {
            // The instance must be an ExcelStructuralSurfaceMember and the value an
            // ExcelMemberThickness with a Distribution; otherwise the Guard calls fail before any
            // text is built.
            Guard.IsOfType<ExcelStructuralSurfaceMember>(instance, nameof(instance));
            ExcelMemberThickness convertedValue = Guard.IsOfType<ExcelMemberThickness>(value, nameof(value));
            Guard.IsNotNull(convertedValue.Distribution, nameof(convertedValue.Distribution));

            switch (convertedValue.Distribution)
            {
                case ExcelSurfaceDistributionVarying.Constant:
                    return ConversionImperialMetricForExport((Length)convertedValue.ThicknessFirst, unitSystem).ToInvariantCultureString();
                case ExcelSurfaceDistributionVarying.DirectionXY:
                    // A metric DirectionXY thickness of 0.2, 0.25 and 0.3 m gives
                    // "<PointFirst>:200;<PointSecond>:250;<PointThird>:300", with each point
                    // written in its own string form.
                    return
                        convertedValue.PointFirst + ":" + ConversionImperialMetricForExport((Length) convertedValue.ThicknessFirst, unitSystem).ToInvariantCultureString() + ";" +
                     convertedValue.PointSecond + ":" + ConversionImperialMetricForExport((Length)convertedValue.ThicknessSecond, unitSystem).ToInvariantCultureString() + ";" +
                     convertedValue.PointThird + ":" + ConversionImperialMetricForExport((Length)convertedValue.ThicknessThird, unitSystem).ToInvariantCultureString();

                // Any distribution other than Constant and DirectionXY takes this two-pair form,
                // which leaves out PointThird and ThicknessThird.
                default:
                    return
                    convertedValue.PointFirst + ":" + ConversionImperialMetricForExport((Length)convertedValue.ThicknessFirst, unitSystem).ToInvariantCultureString() + ";" +
                    convertedValue.PointSecond + ":" + ConversionImperialMetricForExport((Length)convertedValue.ThicknessSecond, unitSystem).ToInvariantCultureString();
            }
        }

        private double ConversionImperialMetricForExport(Length input, ExcelSystemOfUnits unit)
        {
            return unit == ExcelSystemOfUnits.Metric ? input.Millimeters : input.Inches;
        }
    }
}
