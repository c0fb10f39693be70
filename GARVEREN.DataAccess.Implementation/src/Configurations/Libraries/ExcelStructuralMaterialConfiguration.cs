/*
 * Maps the structural material object to spreadsheet columns: each property gets a column position
 * from the private Order enum, and measured properties also get header text with a {unit}
 * placeholder, a number format and paired metric and imperial unit settings. Each unit setting
 * pairs a getter that reads the quantity in that unit with a factory that rebuilds the quantity
 * from a raw cell number, plus a unit label. The base constructor runs before these property
 * settings.
 */
using System;
using GARVEREN.DataAccess.Models;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Models.Libraries;
using UnitsNet;

namespace GARVEREN.DataAccess.Implementation.Configurations.Libraries
{
    internal sealed class ExcelStructuralMaterialConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralMaterial>
    {
        /// <summary>Initializes a new instance of the ExcelStructuralMaterialConfiguration.</summary>
        public ExcelStructuralMaterialConfiguration() : base()
        {
            // material type
            this.Property(x => x.Type)
                .HasOrder((int)Order.Type);
            
            // material subtype
            this.Property(x => x.Subtype)
                .HasOrder((int)Order.Subtype);

            // material quality
            this.Property(x => x.Quality)
                .HasOrder((int)Order.Quality);

            // unit mass
            this.Property(x => x.UnitMass)
                .HasOrder((int)Order.UnitMass)
                .HasHeader("Unit mass {unit}")
                .HasUnitConfiguration(unitConfig =>
                {
                    // The getter uses ?. so a missing density yields null instead of throwing; the
                    // factory turns a null cell back into a null Density and otherwise unboxes to
                    // double, so the cell value must be a boxed double, e.g. 7850.0 becomes 7850
                    // kg/m3.
                    unitConfig.HasMetricUnit(unit => unit?.KilogramsPerCubicMeter, value => value == null ? (Density?)null : Density.FromKilogramsPerCubicMeter((double)value), "[kg/m3]");
                    // Same Density in pounds per cubic foot, so the written number depends on the
                    // chosen unit system while the stored quantity does not.
                    unitConfig.HasImperialUnit(unit => unit?.PoundsPerCubicFoot, value => value == null ? (Density?)null : Density.FromPoundsPerCubicFoot((double)value), "[lb/ft3]");
                })
                .HasFormat("0.0");

            // E modulus
            this.Property(x => x.EModulus)
                .HasOrder((int)Order.EModulus)
                .HasHeader("E modulus {unit}")
                .HasUnitConfiguration(unitConfig =>
                {
                    // Megapascals for metric and kilopounds-force per square inch for imperial;
                    // the six-decimal format keeps small fractional parts of these values.
                    unitConfig.HasMetricUnit(unit => unit?.Megapascals, value => value == null ? (Pressure?)null : Pressure.FromMegapascals((double)value), "[MPa]");
                    unitConfig.HasImperialUnit(unit => unit?.KilopoundsForcePerSquareInch, value => value == null ? (Pressure?)null : Pressure.FromKilopoundsForcePerSquareInch((double)value), "[ksi]");
                })
                .HasFormat("0.000000");

            // G modulus
            this.Property(x => x.GModulus)
                .HasOrder((int)Order.GModulus)
                .HasHeader("G modulus {unit}")
                .HasUnitConfiguration(unitConfig =>
                {
                    // Uses the same unit pair and format as the E modulus.
                    unitConfig.HasMetricUnit(unit => unit?.Megapascals, value => value == null ? (Pressure?)null : Pressure.FromMegapascals((double)value), "[MPa]");
                    unitConfig.HasImperialUnit(unit => unit?.KilopoundsForcePerSquareInch, value => value == null ? (Pressure?)null : Pressure.FromKilopoundsForcePerSquareInch((double)value), "[ksi]");
                })
                .HasFormat("0.000000");

            // Poisson coefficient
            this.Property(x => x.PoissonCoefficient)
                .HasOrder((int)Order.PoissonCoefficient)
                .HasHeader("Poisson coefficient")
                .HasFormat("0.000");

            // thermal expansion
            this.Property(x => x.ThermalExpansion)
                .HasOrder((int)Order.ThermalExpansion)
                .HasHeader("Thermal expansion {unit}")
                .HasUnitConfiguration(unitConfig =>
                {
                    // Inverse kelvin and inverse degree Fahrenheit convert by the ratio of the
                    // temperature step sizes, so a metric value reads as a smaller number when
                    // shown per °F.
                    unitConfig.HasMetricUnit(unit => unit?.InverseKelvin, value => value == null ? (CoefficientOfThermalExpansion?)null : CoefficientOfThermalExpansion.FromInverseKelvin((double)value), "[1/K]");
                    unitConfig.HasImperialUnit(unit => unit?.InverseDegreeFahrenheit, value => value == null ? (CoefficientOfThermalExpansion?)null : CoefficientOfThermalExpansion.FromInverseDegreeFahrenheit((double)value), "[1/°F]");
                })
                .HasFormat("0.00");

            // design properties
            this.Property(x => x.DesignProperties)
                .HasOrder((int)Order.DesignProperties);
        }

        /// <summary>
        /// Values are the column positions passed to HasOrder; they start at 2 and no member here
        /// uses a lower position.
        /// </summary>
        private enum Order
        {
            Type = 2,
            Subtype = 3,
            Quality = 4,
            UnitMass = 5,
            EModulus = 6,
            GModulus = 7,
            PoissonCoefficient = 8,
            ThermalExpansion = 9,
            DesignProperties = 10
        }
    }
}
