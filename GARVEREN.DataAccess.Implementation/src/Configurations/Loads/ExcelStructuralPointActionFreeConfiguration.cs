/*
 * Maps free point actions, which are placed by X, Y and Z coordinates rather than attached to a
 * member, onto ten ordered columns. LoadCase is the only reference, so the load case type is the
 * one declared dependency. Value uses the shared force unit setup. The direction vector repeats
 * the same string-read, literal-unit-header setup as the non-free point action. The three
 * coordinates share one length format and unit setup.
 */
namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    using System;
    using GARVEREN.DataAccess.Models.Attributes;
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Loads;
    using GARVEREN.DataAccess.Models.Subtypes;
    using UnitsNet;

    internal sealed class ExcelStructuralPointActionFreeConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralPointActionFree>
    {
        /// <summary>
        /// Shared by X, Y and Z so all three keep three decimals; 4.56789 shows as 4.568.
        /// </summary>
        private const string lengthFormat = "0.000";

        private enum Order
        {
            Type = 2,
            Direction = 3,
            Value = 4,
            DirectionVector = 5,
            LoadCase = 6,
            X = 7,
            Y = 8,
            Z = 9,
            CoordinateSystem = 10
        }

        public ExcelStructuralPointActionFreeConfiguration()
        {
            this.HasDependencyOn(typeof(ExcelStructuralLoadCase));

            this.Property(x => x.Type).HasOrder((int)Order.Type);
            this.Property(x => x.Direction).HasOrder((int)Order.Direction);

            this.Property(x => x.Value)
                .HasOrder((int)Order.Value)
                .HasHeader("Value {unit}")
                .HasFormat("0.00")
                .HasUnitConfiguration(this.ConfigureForceUnitWithKilonewtonsAndKilopoundsForce);

            // The vector column is read as a string, and its unit header is given directly as
            // "[kN]" or "[k]" rather than through a shared Configure method.
            this.Property(x => x.DirectionVector)
                .HasOrder((int)Order.DirectionVector)
                .HasHeader("Vector (X;Y;Z) {unit}")
                .HasUnitConfiguration((ExcelObjectUnitPropertyConfiguration<ExcelLoadDirectionVector<Force>> unitConfig) => unitConfig.HasUnitHeader("[kN]", "[k]"))
                .ShouldBeReadAs(typeof(string))
                .IsVersionedFrom(new Version(2, 0, 0));

            this.Property(x => x.LoadCase)
                .HasOrder((int)Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase), ReferencesMode.Single);

            // The coordinates use ConfigureLengthUnitWithMetersAndFeet, whereas curve moment start
            // and end points use the OrDouble variant.
            this.Property(x => x.X)
                .HasOrder((int)Order.X)
                .HasHeader("Coordinate X {unit}")
                .HasFormat(lengthFormat)
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet);

            this.Property(x => x.Y)
                .HasOrder((int)Order.Y)
                .HasHeader("Coordinate Y {unit}")
                .HasFormat(lengthFormat)
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet);

            this.Property(x => x.Z)
                .HasOrder((int)Order.Z)
                .HasHeader("Coordinate Z {unit}")
                .HasFormat(lengthFormat)
                .HasUnitConfiguration(this.ConfigureLengthUnitWithMetersAndFeet);

            // CoordinateSystem is last at 10, after the three coordinates, and uses the default
            // header.
            this.Property(x => x.CoordinateSystem).HasOrder((int)Order.CoordinateSystem);
        }
    }
}
