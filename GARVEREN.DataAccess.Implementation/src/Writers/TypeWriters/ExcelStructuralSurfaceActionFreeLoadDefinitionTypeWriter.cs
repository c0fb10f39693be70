/*
 * Formats a surface free load definition as cell text in the chosen unit system. A uniform
 * distribution writes only the first value. Any other distribution writes "C<index>:<value>" pairs
 * joined by ';' for the first two points, and DirectionXY adds a third pair; for example, indices
 * 1 and 4 give "C1:…;C4:…".
 */
using System;
using GARVEREN.DataAccess.Contracts;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Subtypes;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Extensions;

namespace GARVEREN.DataAccess.Implementation.Writers.TypeWriters
{
    internal sealed class ExcelStructuralSurfaceActionFreeLoadDefinitionTypeWriter : IExcelTypeWriter
    {
        #region Implementation of IExcelTypeWriter

        public Type ExcelType => typeof(ExcelStructuralSurfaceActionFreeLoadDefinition);

        public object GetValueToWrite(object instance, object value, ExcelSystemOfUnits unitSystem)
        {
            Guard.IsNotNull(instance, nameof(instance));
            Guard.IsDefined(unitSystem, nameof(unitSystem));

            // The instance type and Distribution are only checked when there is a value to write.
            if (value == null)
            {
                return null;
            }

            var surfaceLoad = Guard.IsOfType<ExcelStructuralSurfaceActionFree>(instance, nameof(instance));
            var loadDefinition = Guard.IsOfType<ExcelStructuralSurfaceActionFreeLoadDefinition>(value, nameof(value));
            Guard.IsNotNull(surfaceLoad.Distribution, nameof(surfaceLoad.Distribution));

            // Uniform load
            if (surfaceLoad.Distribution == ExcelSurfaceDistribution.Uniform)
            {
                // If the formatted first value is null, an empty string is written instead.
                return GetValue(loadDefinition.ValueFirst, unitSystem).ToInvariantCultureString() ?? "";
            }

            var str = $"C{loadDefinition.IndexFirst}:{GetValue(loadDefinition.ValueFirst, unitSystem).ToInvariantCultureString()};C{loadDefinition.IndexSecond}:{GetValue(loadDefinition.ValueSecond, unitSystem).ToInvariantCultureString()}";

            // Trapezoidal load
            if (surfaceLoad.Distribution == ExcelSurfaceDistribution.DirectionXY)
            {
                str += $";C{loadDefinition.IndexThird}:{GetValue(loadDefinition.ValueThird, unitSystem).ToInvariantCultureString()}";
            }

            return str;
        }

        /// <summary>
        /// Metric gives kilonewtons per square metre and any other unit system gives
        /// kilopounds-force per square foot; a null pressure stays null.
        /// </summary>
        private double? GetValue(UnitsNet.Pressure? value, ExcelSystemOfUnits units)
        {
            return units == ExcelSystemOfUnits.Metric ? value?.KilonewtonsPerSquareMeter : value?.KilopoundsForcePerSquareFoot;
        }

        #endregion
    }
}
