/*
 * Extends the shared point-load base configuration for forces with an action direction. Here it
 * adds only the force unit setup for Value and a direction-vector column.
 */
namespace GARVEREN.DataAccess.Implementation.Configurations.Loads
{
    using System;
    using GARVEREN.DataAccess.Models.Enums;
    using GARVEREN.DataAccess.Models.Loads;
    using GARVEREN.DataAccess.Models.Subtypes;
    using UnitsNet;

    internal sealed class ExcelStructuralPointActionConfiguration
        : ExcelStructuralPointLoadBaseConfiguration<ExcelStructuralPointAction, Force, ExcelActionDirection>
    {
        public ExcelStructuralPointActionConfiguration()
        {
            // Value is given no order or header here; only its unit handling is added.
            this.Property(x => x.Value)
                .HasUnitConfiguration(this.ConfigureForceUnitWithKilonewtonsAndKilopoundsForce);

            // Position 8 is a literal, as there is no Order enum here. The vector is read as a
            // string, and its unit header is given directly as "[kN]" or "[k]" instead of through
            // a shared Configure method. Like the free variant, it is versioned from 2.0.0.
            this.Property(x => x.DirectionVector)
                .HasOrder(8)
                .HasHeader("Vector (X;Y;Z) {unit}")
                .HasUnitConfiguration((ExcelObjectUnitPropertyConfiguration<ExcelLoadDirectionVector<Force>> config) => config.HasUnitHeader("[kN]", "[k]"))
                .ShouldBeReadAs(typeof(string))
                .IsVersionedFrom(new Version(2, 0, 0));
        }
    }
}
