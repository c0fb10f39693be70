/*
 * Maps UnitsNet quantities on Excel model objects to plain numbers with unit labels and back. The
 * constructor sets the column order of the shared Id and Name properties. Each protected helper
 * takes a unit property configuration and registers two conversions on it: one for metric and one
 * for imperial. Each conversion is a getter that reads the quantity as a number in one unit, a
 * setter that rebuilds the quantity from a number in that unit, and a bracketed label. Derived
 * configurations call the helper that matches a property's quantity type and its nullability.
 */
using GARVEREN.DataAccess.Models.Interfaces;
using System.Linq;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Configurations
{
    /// <summary>
    /// TObject is bound to ExcelObjectBase so the constructor can reach Id and Name on every
    /// configured model.
    /// </summary>
    internal abstract class ExcelObjectCommonConfiguration<TObject> : ExcelObjectConfiguration<TObject> where TObject : Models.ExcelObjectBase
    {
        public ExcelObjectCommonConfiguration()
        {
            // Name takes order 1 and Id takes order 1000, so derived properties given orders
            // between these values fall between the two columns.
            Property(x => x.Id).HasOrder(1000);
            Property(x => x.Name).HasOrder(1);
        }

        /// <summary>
        /// A null array stays null through the null-conditional Select, and each null element stays
        /// null in both directions. For example, [2 m, null] reads as [2.0, null] in meters, or
        /// about [6.5617, null] in feet. The setter casts the incoming object to double?[], so any
        /// other array type throws InvalidCastException.
        /// </summary>
        protected void ConfigureLengthUnitArrayWithMetersAndFeet(ExcelObjectUnitPropertyConfiguration<Length?[]> unitConfig)
        {
            unitConfig
                .HasMetricUnit(units => units?.Select(unit => (double?)unit?.Meters).ToArray(), values => ((double?[])values)?.Select(value => value.HasValue ? Length.FromMeters(value.Value) : (Length?)null).ToArray(), "[m]")
                .HasImperialUnit(units => units?.Select(unit => (double?)unit?.Feet).ToArray(), values => ((double?[])values)?.Select(value => value.HasValue ? Length.FromFeet(value.Value) : (Length?)null).ToArray(), "[ft]");
        }

        /// <summary>
        /// Unlike the meters and feet variant, the elements are non-nullable Length, so an empty
        /// cell cannot stay empty. On the way back in, a null number becomes Length.Zero. For
        /// example, [null, 5.0] in millimeters becomes [0 m, 5 mm].
        /// </summary>
        protected void ConfigureLengthUnitArrayWithMillimetersAndInches(ExcelObjectUnitPropertyConfiguration<Length[]> unitConfig)
        {
            unitConfig
                .HasMetricUnit(units => units?.Select(unit => unit.Millimeters).ToArray(), values => ((double?[])values)?.Select(value => value.HasValue ? Length.FromMillimeters(value.Value) : Length.Zero).ToArray(), "[mm]")
                .HasImperialUnit(units => units?.Select(unit => unit.Inches).ToArray(), values => ((double?[])values)?.Select(value => value.HasValue ? Length.FromInches(value.Value) : Length.Zero).ToArray(), "[in]");
        }

        /// <summary>
        /// The property is typed object, so a value can be either a Length or a raw number. The
        /// getter converts only a Length, to meters or feet as a double, and passes anything else
        /// through unchanged. The setter rebuilds a Length only when the instance implements
        /// IExcelHasCoordinateDefinition with an Absolute CoordinateDefinition. In that case the
        /// value is unboxed as a double, so it must be a non-null boxed double. In every other case
        /// the raw value is stored as read.
        /// </summary>
        protected void ConfigureLengthUnitWithMetersAndFeetOrDouble(ExcelObjectUnitPropertyConfiguration<TObject, object> unitConfig)
        {
            unitConfig
                .HasMetricUnit((instance, value) => value is Length length ? (double)length.Meters : value, (instance, value) => (instance is Models.Interfaces.IExcelHasCoordinateDefinition coordinateDefinition && coordinateDefinition.CoordinateDefinition == Models.Enums.ExcelCoordinateDefinition.Absolute) ? Length.FromMeters((double)value) : value, "[m]")
                .HasImperialUnit((instance, value) => value is Length length ? (double)length.Feet : value, (instance, value) => (instance is Models.Interfaces.IExcelHasCoordinateDefinition coordinateDefinition && coordinateDefinition.CoordinateDefinition == Models.Enums.ExcelCoordinateDefinition.Absolute) ? Length.FromFeet((double)value) : value, "[ft]");
        }

        /// <summary>
        /// Nullable version: a null length reads as null, and a null value writes back as null. For
        /// example, 25.4 mm reads as 25.4 under metric and as 1.0 under imperial.
        /// </summary>
        protected void ConfigureLengthUnitWithMillimetersAndInches(ExcelObjectUnitPropertyConfiguration<Length?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.Millimeters, (value) => value != null ? Length.FromMillimeters((double)value) : (Length?)null, "[mm]")
                .HasImperialUnit(unit => (double?)unit?.Inches, value => value != null ? Length.FromInches((double)value) : (Length?)null, "[in]");
        }

        /// <summary>
        /// Non-nullable overload, chosen by the compiler from the type argument. The setter unboxes
        /// with (double)value, so a null value throws instead of giving a default.
        /// </summary>
        protected void ConfigureLengthUnitWithMillimetersAndInches(ExcelObjectUnitPropertyConfiguration<Length> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => unit.Millimeters, (value) => Length.FromMillimeters((double)value), "[mm]")
                .HasImperialUnit(unit => unit.Inches, value => Length.FromInches((double)value), "[in]");
        }

        /// <summary>
        /// Metric values are in meganewtons per meter and imperial values in kips per foot. Both
        /// directions keep null as null.
        /// </summary>
        protected void ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot(ExcelObjectUnitPropertyConfiguration<ForcePerLength?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.MeganewtonsPerMeter, (value) => value != null ? ForcePerLength.FromMeganewtonsPerMeter((double)value) : (ForcePerLength?)null, "[MN/m]")
                .HasImperialUnit(unit => (double?)unit?.KilopoundsForcePerFoot, value => value != null ? ForcePerLength.FromKilopoundsForcePerFoot((double)value) : (ForcePerLength?)null, "[k/ft]");
        }

        protected void ConfigureTorquePerLengthUnitWithMeganewtonMetersPerMeterAndKilopoundForceFeetPerFoot(ExcelObjectUnitPropertyConfiguration<TorquePerLength?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.MeganewtonMetersPerMeter, (value) => value != null ? TorquePerLength.FromMeganewtonMetersPerMeter((double)value) : (TorquePerLength?)null, "[MNm/m]")
                .HasImperialUnit(unit => (double?)unit?.KilopoundForceFeetPerFoot, value => value != null ? TorquePerLength.FromKilopoundForceFeetPerFoot((double)value) : (TorquePerLength?)null, "[k-ft/ft]");
        }

        /// <summary>
        /// Here the value is cast to double? and then GetValueOrDefault is applied. A null cell
        /// therefore becomes 0 kN or 0 kips rather than throwing, unlike the non-nullable length
        /// and area setters.
        /// </summary>
        protected void ConfigureForceUnitWithKilonewtonsAndKilopoundsForce(ExcelObjectUnitPropertyConfiguration<Force> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => unit.Kilonewtons, (value) => Force.FromKilonewtons(((double?)value).GetValueOrDefault()), "[kN]")
                .HasImperialUnit(unit => unit.KilopoundsForce, value => Force.FromKilopoundsForce(((double?)value).GetValueOrDefault()), "[k]");
        }

        /// <summary>
        /// Same imperial unit as the kilonewton helper, but the metric scale differs: a force of 1
        /// MN reads as 1 here and as 1000 through the kilonewton helper. Pick the helper by the
        /// scale the sheet expects.
        /// </summary>
        protected void ConfigureForceUnitWithMeganewtonsAndKilopoundsForce(ExcelObjectUnitPropertyConfiguration<Force?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.Meganewtons, (value) => value != null ? Force.FromMeganewtons((double)value) : (Force?)null, "[MN]")
                .HasImperialUnit(unit => (double?)unit?.KilopoundsForce, value => value != null ? Force.FromKilopoundsForce((double)value) : (Force?)null, "[k]");
        }

        /// <summary>
        /// Like the force helper above, a null cell becomes zero torque instead of failing.
        /// </summary>
        protected void ConfigureTorqueUnitWithKilonewtonMetersAndKilopoundForceFeet(ExcelObjectUnitPropertyConfiguration<Torque> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => unit.KilonewtonMeters, (value) => Torque.FromKilonewtonMeters(((double?)value).GetValueOrDefault()), "[kNm]")
                .HasImperialUnit(unit => unit.KilopoundForceFeet, value => Torque.FromKilopoundForceFeet(((double?)value).GetValueOrDefault()), "[k-ft]");
        }

        /// <summary>
        /// Metric values are in meganewton meters. A null quantity or null value maps to null in
        /// both directions.
        /// </summary>
        protected void ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet(ExcelObjectUnitPropertyConfiguration<Torque?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.MeganewtonMeters, (value) => value != null ? Torque.FromMeganewtonMeters((double)value) : (Torque?)null, "[MNm]")
                .HasImperialUnit(unit => (double?)unit?.KilopoundForceFeet, value => value != null ? Torque.FromKilopoundForceFeet((double)value) : (Torque?)null, "[k-ft]");
        }

        /// <summary>
        /// Shares its parameter type with the next helper, so the two differ only by name. Here the
        /// metric unit is kN/m2, and the imperial side is k/ft2 in both helpers.
        /// </summary>
        protected void ConfigurePressureUnitWithKilonewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot(ExcelObjectUnitPropertyConfiguration<Pressure?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.KilonewtonsPerSquareMeter, (value) => value != null ? Pressure.FromKilonewtonsPerSquareMeter((double)value) : (Pressure?)null, "[kN/m2]")
                .HasImperialUnit(unit => (double?)unit?.KilopoundsForcePerSquareFoot, value => value != null ? Pressure.FromKilopoundsForcePerSquareFoot((double)value) : (Pressure?)null, "[k/ft2]");
        }

        /// <summary>
        /// Metric values are in MN/m2, so 1 MN/m2 reads as 1 here but as 1000 through the kN/m2
        /// helper.
        /// </summary>
        protected void ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot(ExcelObjectUnitPropertyConfiguration<Pressure?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.MeganewtonsPerSquareMeter, (value) => value != null ? Pressure.FromMeganewtonsPerSquareMeter((double)value) : (Pressure?)null, "[MN/m2]")
                .HasImperialUnit(unit => (double?)unit?.KilopoundsForcePerSquareFoot, value => value != null ? Pressure.FromKilopoundsForcePerSquareFoot((double)value) : (Pressure?)null, "[k/ft2]");
        }

        /// <summary>
        /// The getter needs no double? cast because the null-conditional access already yields
        /// double?. This conversion is an offset, not a scale: 0 °C reads as 32 under imperial, and
        /// 100 °C reads as 212.
        /// </summary>
        protected void ConfigureTemperatureUnitWithDegreesCelciusAndDegreesFahrenheit(ExcelObjectUnitPropertyConfiguration<Temperature?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => unit?.DegreesCelsius, (value) => value != null ? Temperature.FromDegreesCelsius((double)value) : (Temperature?)null, "[°C]")
                .HasImperialUnit(unit => unit?.DegreesFahrenheit, value => value != null ? Temperature.FromDegreesFahrenheit((double)value) : (Temperature?)null, "[°F]");
        }

        /// <summary>
        /// The two systems use unrelated angle units: 1 degree is about 17.453 mrad. A value
        /// switched between systems therefore changes by that factor.
        /// </summary>
        protected void ConfigureAngleUnitWithMilliradiansAndDegrees(ExcelObjectUnitPropertyConfiguration<Angle?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.Milliradians, (value) => value != null ? Angle.FromMilliradians((double)value) : (Angle?)null, "[mrad]")
                .HasImperialUnit(unit => (double?)unit?.Degrees, value => value != null ? Angle.FromDegrees((double)value) : (Angle?)null, "[deg]");
        }

        /// <summary>
        /// Both systems read and write degrees with the same label, so the number never changes
        /// between metric and imperial. A null value throws on unboxing.
        /// </summary>
        protected void ConfigureAngleUnitWithDegrees(ExcelObjectUnitPropertyConfiguration<Angle> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => unit.Degrees, (value) => Angle.FromDegrees((double)value), "[deg]")
                .HasImperialUnit(unit => unit.Degrees, value => Angle.FromDegrees((double)value), "[deg]");
        }

        /// <summary>
        /// The metric value is per radian and the imperial value is per degree, so the angle unit
        /// changes along with the force and length units.
        /// </summary>
        protected void ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees(ExcelObjectUnitPropertyConfiguration<RotationalStiffness?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.MeganewtonMetersPerRadian, (value) => value != null ? RotationalStiffness.FromMeganewtonMetersPerRadian((double)value) : (RotationalStiffness?)null, "[MNm/rad]")
                .HasImperialUnit(unit => (double?)unit?.KilopoundForceFeetPerDegrees, value => value != null ? RotationalStiffness.FromKilopoundForceFeetPerDegrees((double)value) : (RotationalStiffness?)null, "[k-ft/deg]");
        }

        /// <summary>
        /// Same per radian versus per degree split, further divided by meters or feet of length.
        /// </summary>
        protected void ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot(ExcelObjectUnitPropertyConfiguration<RotationalStiffnessPerLength?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.MeganewtonMetersPerRadianPerMeter, (value) => value != null ? RotationalStiffnessPerLength.FromMeganewtonMetersPerRadianPerMeter((double)value) : (RotationalStiffnessPerLength?)null, "[MNm/rad/m]")
                .HasImperialUnit(unit => (double?)unit?.KilopoundForceFeetPerDegreesPerFeet, value => value != null ? RotationalStiffnessPerLength.FromKilopoundForceFeetPerDegreesPerFeet((double)value) : (RotationalStiffnessPerLength?)null, "[k-ft/deg/ft]");
        }

        /// <summary>
        /// Metric values are in MN/m3 and imperial values in k/ft3. Null maps to null.
        /// </summary>
        protected void ConfigureSpecificWeightUnitWithMeganewtonsPerCubicMeterAndKilopoundsForcePerCubicFoot(ExcelObjectUnitPropertyConfiguration<SpecificWeight?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.MeganewtonsPerCubicMeter, (value) => value != null ? SpecificWeight.FromMeganewtonsPerCubicMeter((double)value) : (SpecificWeight?)null, "[MN/m3]")
                .HasImperialUnit(unit => (double?)unit?.KilopoundsForcePerCubicFoot, value => value != null ? SpecificWeight.FromKilopoundsForcePerCubicFoot((double)value) : (SpecificWeight?)null, "[k/ft3]");
        }

        /// <summary>
        /// Non-nullable overload: the setter unboxes directly, so it expects a non-null number.
        /// </summary>
        protected void ConfigureAreaUnitWithSquareMetersAndSquareFeet(ExcelObjectUnitPropertyConfiguration<Area> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => unit.SquareMeters, (value) => Area.FromSquareMeters((double)value), "[m2]")
                .HasImperialUnit(unit => unit.SquareFeet, value => Area.FromSquareFeet((double)value), "[ft2]");
        }

        /// <summary>
        /// Nullable overload of the same name. The type argument of the passed configuration
        /// decides which one runs.
        /// </summary>
        protected void ConfigureAreaUnitWithSquareMetersAndSquareFeet(ExcelObjectUnitPropertyConfiguration<Area?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.SquareMeters, (value) => value != null ? Area.FromSquareMeters((double)value) : (Area?)null, "[m2]")
                .HasImperialUnit(unit => (double?)unit?.SquareFeet, value => value != null ? Area.FromSquareFeet((double)value) : (Area?)null, "[ft2]");
        }

        /// <summary>
        /// Fourth-power units: 1 ft4 is about 0.00863 m4, so metric values look far smaller for the
        /// same section.
        /// </summary>
        protected void ConfigureAreaMomentOfInertiaUnitWithMetersToTheFourthAndFeetToTheFourth(ExcelObjectUnitPropertyConfiguration<AreaMomentOfInertia?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.MetersToTheFourth, (value) => value != null ? AreaMomentOfInertia.FromMetersToTheFourth((double)value) : (AreaMomentOfInertia?)null, "[m4]")
                .HasImperialUnit(unit => (double?)unit?.FeetToTheFourth, value => value != null ? AreaMomentOfInertia.FromFeetToTheFourth((double)value) : (AreaMomentOfInertia?)null, "[ft4]");
        }

        /// <summary>
        /// Metric values are in cubic meters and imperial values in cubic feet. A null quantity or
        /// null value stays null in both directions.
        /// </summary>
        protected void ConfigureVolumeUnitWithCubicMetersAndCubicFeet(ExcelObjectUnitPropertyConfiguration<Volume?> unitConfig)
        {
            unitConfig
                .HasMetricUnit(unit => (double?)unit?.CubicMeters, (value) => value != null ? Volume.FromCubicMeters((double)value) : (Volume?)null, "[m3]")
                .HasImperialUnit(unit => (double?)unit?.CubicFeet, value => value != null ? Volume.FromCubicFeet((double)value) : (Volume?)null, "[ft3]");
        }
    }
}
