namespace VeltaLio
{
    /// <summary>The kind of quantity a unitized parameter holds; its menu offers the units of that kind.</summary>
    public enum UnitType
    {
        Length,
        Force,
        Moment,
        Stress,
        Temperature,
        Time,
        Angle
    }

    public enum LengthUnit { Meter, Centimeter, Millimeter, Foot, Inch }

    public enum ForceUnit { Newton, Kilonewton, Meganewton, KiloPound }

    public enum MomentUnit { NewtonMeter, KilonewtonMeter, KiloPoundFoot }

    public enum StressUnit { Pascal, Kilopascal, Megapascal, KiloPoundPerSquareInch }

    public enum TemperatureUnit { Celsius, Fahrenheit, Kelvin }

    public enum TimeUnit { Second, Minute, Hour, Day }

    public enum AngleUnit { Radian, Degree }
}
