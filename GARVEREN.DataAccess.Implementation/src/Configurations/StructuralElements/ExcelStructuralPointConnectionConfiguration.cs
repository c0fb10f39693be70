/*
 * Configures the X, Y and Z coordinates of a point connection with order values 2 to 4, a {unit}
 * header, the meters-and-feet length unit configuration and three decimals.
 */
using GARVEREN.DataAccess.Models.StructuralElements;

namespace GARVEREN.DataAccess.Implementation.Configurations.StructuralElements
{
    internal sealed class ExcelStructuralPointConnectionConfiguration
        : ExcelObjectCommonConfiguration<ExcelStructuralPointConnection>
    {
        public ExcelStructuralPointConnectionConfiguration()
        {
            Property(x => x.X)
                .HasOrder((int)Order.X)
                .HasHeader("Coordinate X {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");
            Property(x => x.Y)
                .HasOrder((int)Order.Y)
                .HasHeader("Coordinate Y {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");
            Property(x => x.Z)
                .HasOrder((int)Order.Z)
                .HasHeader("Coordinate Z {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");
        }

        /// <summary>
        /// Numbering starts at 2 as in the other Order enums; under 0.000 a coordinate of 12.3456
        /// is written as 12.346.
        /// </summary>
        private enum Order
        {
            X = 2,
            Y = 3,
            Z = 4
        }
    }
}
