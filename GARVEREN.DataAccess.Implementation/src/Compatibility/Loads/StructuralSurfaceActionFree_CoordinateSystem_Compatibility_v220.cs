/*
 * Downgrades the CoordinateSystem of free surface loads for versions up to 2.2.0, mapping
 * MemberLCS to Global. Import and export share CheckCoordinateSystem, so both directions behave
 * the same. Only MaximumVersion is overridden, which leaves the lower bound to the base class.
 */
using System;
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.Infrastructure.Exceptions;

namespace GARVEREN.DataAccess.Implementation.Compatibility.Loads
{
    public class StructuralSurfaceActionFree_CoordinateSystem_Compatibility_v220 : BaseExcelObjectPropertyCompatibility<ExcelStructuralSurfaceActionFree, ExcelFreeLoadCoordinateSystem?>
    {
        public override string PropertyName
        {
            get { return "CoordinateSystem"; }
        }

        public override Version CompatibleWith
        {
            get
            {
                return new Version(2, 2, 0);
            }
        }

        public override Version MaximumVersion
        {
            get { return this.CompatibleWith; }
        }

        protected override ExcelFreeLoadCoordinateSystem? ImportDowngrade(ExcelStructuralSurfaceActionFree instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return CheckCoordinateSystem(value);
        }

        protected override ExcelFreeLoadCoordinateSystem? ExportDowngrade(ExcelStructuralSurfaceActionFree instance, object value, ExcelSystemOfUnits unitSystem)
        {
            return CheckCoordinateSystem(value);
        }

        /// <summary>
        /// Null stays null, MemberLCS becomes Global, and any other enum value is returned as is. A
        /// value of any other runtime type is rejected with a StructuralAnalysisFormatException
        /// wrapping an InvalidCastException that names the type received.
        /// </summary>
        private ExcelFreeLoadCoordinateSystem? CheckCoordinateSystem(object value)
        {
            if(value == null)
            {
                return null;
            }

            if (value is ExcelFreeLoadCoordinateSystem)
            {
                var coordValue = (ExcelFreeLoadCoordinateSystem)value;

                return (coordValue == ExcelFreeLoadCoordinateSystem.MemberLCS) ? ExcelFreeLoadCoordinateSystem.Global : coordValue;
            }
            else
            {
                throw new StructuralAnalysisFormatException(new InvalidCastException($"Expected value of type {nameof(ExcelFreeLoadCoordinateSystem)}, but got { value.GetType().Name} instead."));
            }
        }
    }
}
