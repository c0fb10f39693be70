/*
 * Maps the properties of ExcelStructuralCurveActionFree in the constructor using the base class
 * fluent builder. Each property gets an ordinal from the private Order enum, and some also get a
 * header, a format, a unit configuration, string reading or a minimum version. The only reference
 * is to the load case, which is also the only declared dependency. Direction vectors take their
 * unit headers from the private ConfigureDirectionVectorHeaders helper.
 */
using System;
using GARVEREN.DataAccess.Implementation.Compatibility;
using GARVEREN.DataAccess.Models.Attributes;
using GARVEREN.DataAccess.Models.Loads;
using GARVEREN.DataAccess.Models.Subtypes;

namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    internal sealed class ExcelStructuralCurveActionFreeConfiguration
        : ExcelObjectCommonConfiguration<ExcelStructuralCurveActionFree>
    {
        private const string lengthFormat = "0.000";
        /// <summary>
        /// Shared by Value and Value2 so both always use two decimals, e.g. 2.5 is written as
        /// "2.50".
        /// </summary>
        private const string valueFormat = "0.00";

        /// <summary>
        /// Takes no compatibility resolver, so no property here calls HasCompatibilities.
        /// </summary>
        public ExcelStructuralCurveActionFreeConfiguration()
        {
            // The load case is the only HasReferenceTo target below, so it is the sole dependency.
            HasDependencyOn(typeof(ExcelStructuralLoadCase));

            Property(x => x.Type)
                .HasOrder((int) Order.Type);
            Property(x => x.Distribution)
                .HasOrder((int) Order.Distribution);
            Property(x => x.Direction)
                .HasOrder((int) Order.Direction);
            Property(x => x.Value)
                .HasOrder((int) Order.Value1)
                .HasHeader("Value 1 {unit}")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot)
                .HasFormat(valueFormat);
            Property(x => x.Value2)
                .HasOrder((int) Order.Value2)
                .HasHeader("Value 2 {unit}")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot)
                .HasFormat(valueFormat);

            // Both vectors are read as strings and versioned from 2.0.0, the same settings the
            // member-bound curve action uses.
            Property(x => x.DirectionVector)
                .HasOrder((int)Order.DirectionVector1)
                .HasHeader("Vector 1(X;Y;Z) {unit}")
                .HasUnitConfiguration(ConfigureDirectionVectorHeaders)
                .ShouldBeReadAs(typeof(string))
                .IsVersionedFrom(new Version(2, 0, 0));
            Property(x => x.DirectionVector2)
                .HasOrder((int)Order.DirectionVector2)
                .HasHeader("Vector 2(X;Y;Z) {unit}")
                .HasUnitConfiguration(ConfigureDirectionVectorHeaders)
                .ShouldBeReadAs(typeof(string))
                .IsVersionedFrom(new Version(2, 0, 0));
            Property(x => x.LoadCase)
                .HasOrder((int) Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase), ReferencesMode.Single);
            // Segments is read as a string instead of its model type.
            Property(x => x.Segments)
                .HasOrder((int) Order.Segments)
                .ShouldBeReadAs(typeof(string));
            Property(x => x.CoordinateSystem)
                .HasOrder((int) Order.CoordinateSystem);
            Property(x => x.Location)
                .HasOrder((int) Order.Location);
            // Coordinate columns use the array variant of the metres/feet helper and no explicit
            // format.
            Property(x => x.CoordinatesX)
                .HasOrder((int) Order.CoordinatesX)
                .HasHeader("Coordinate X {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitArrayWithMetersAndFeet);
            Property(x => x.CoordinatesY)
                .HasOrder((int) Order.CoordinatesY)
                .HasHeader("Coordinate Y {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitArrayWithMetersAndFeet);
            Property(x => x.CoordinatesZ)
                .HasOrder((int) Order.CoordinatesZ)
                .HasHeader("Coordinate Z {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitArrayWithMetersAndFeet);
        }
        
        /// <summary>
        /// Gives ForcePerLength direction vectors the kN/m and k/ft header strings.
        /// </summary>
        private void ConfigureDirectionVectorHeaders(
            ExcelObjectUnitPropertyConfiguration<ExcelLoadDirectionVector<UnitsNet.ForcePerLength>> unitConfig)
        {
            unitConfig.HasUnitHeader("[kN/m]", "[k/ft]");
        }

        /// <summary>
        /// Numbering starts at Type = 2, giving LoadCase 8, Segments 9 and CoordinatesZ 14.
        /// </summary>
        private enum Order
        {
            Type = 2,
            Distribution,
            Direction,
            Value1,
            Value2,
            DirectionVector1,
            DirectionVector2,
            LoadCase,
            Segments,
            CoordinateSystem,
            Location,
            CoordinatesX,
            CoordinatesY,
            CoordinatesZ
        }
    }
}
